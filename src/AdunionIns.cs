/*
 * Wraps a static Android Java ad class behind a lazily created singleton, and forwards each call
 * to one static Java method.
 */
using System.Timers;
using UnityEngine;

public class AdunionIns {
	private AndroidJavaClass mAdUnionCls;

	private static AdunionIns mInstrance = null;
	
	public static AdunionIns Instance 
	{    
		get 
		{    
			if(mInstrance == null) 
			{    
				mInstrance = new AdunionIns(); 
			}    
			
			return mInstrance;    
		}    
	}

	/// <summary>
	/// Must run before any other method here, because every call goes through mAdUnionCls. The
	/// current Unity activity is passed to the Java side, and the using blocks release the
	/// temporary Java references.
	/// </summary>
	public void InitAdunionInsCs() {
		mAdUnionCls = new AndroidJavaClass("com.letang.adunion.JoyAd4Unity");
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {
				mAdUnionCls.CallStatic("InitAdunionUnity", activity);
			}
		}
	}
	
	public void ShowFullScreenAdCs(string adpoint) {
		mAdUnionCls.CallStatic("ShowAd", adpoint);
	}
	
	public void ShowBannerAdCs(int position) {
		mAdUnionCls.CallStatic("ShowBannerAd", position);
	}
	
	public void CloseBannerAdCs() {
		mAdUnionCls.CallStatic("CloseBannerAd");
	}
	
	public void DestroyAdsCs() {
		mAdUnionCls.CallStatic("DestroyAds");
	}
}
