/*
 * Shows a ChartBoost interstitial from Start at most once every three Starts and keeps a flag that
 * stays set until setAdNotDisplayed clears it.
 */
using UnityEngine;

public class DisplayAd : MonoBehaviour {
	private bool adIsDisplayed = false;
	/// <summary>
	/// This counter is shared by all instances and starts at 3, so the first Start shows an ad (4 ≥
	/// 3); after that every third Start shows one.
	/// </summary>
	private static int compteur = 3;
	void Start () {
		if(DataPlayer.Instance.hasBoughtSomething())return;
		compteur++;
		if(compteur < 3)return;
		
		ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID","YOUR_CHARTBOOST_APP_SIGNATURE");
		ChartBoostAndroid.onStart();
		ChartBoostAndroid.showInterstitial( null );
		adIsDisplayed = true;
		compteur = 0;
	}
	
	public bool getAdIsDisplayed()
	{
		return adIsDisplayed;
	}
	
	public void setAdNotDisplayed()
	{
		adIsDisplayed = false;
	}
	
}
