/*
 * Draws a column of full-width buttons that each ask AdunionIns to show an ad, and tears the ads
 * down before quitting. Awake sets up the Android ad bridge so that every later call from OnGUI or
 * Update finds it ready. The full-screen buttons differ only in the placement name they pass.
 */
using UnityEngine;

public class AdunionEntry : MonoBehaviour {

	private long mPreTime;
	private long mCurTime;
	private long mFps = 0;

	void Awake() {
		AdunionIns.Instance.InitAdunionInsCs();
	}

	void Start () {
	}
	

	void OnGUI() {
		if (GUILayout.Button("Show game start ad", GUILayout.Height(80), GUILayout.Width(Screen.width))) 
		{
			AdunionIns.Instance.ShowFullScreenAdCs("gamestart");    
		}
		
		if (GUILayout.Button("Show game pause ad", GUILayout.Height(80), GUILayout.Width(Screen.width))) 
		{
			AdunionIns.Instance.ShowFullScreenAdCs("gamepause");    
		}

		if (GUILayout.Button("Show game exit ad", GUILayout.Height(80), GUILayout.Width(Screen.width))) 
		{
			AdunionIns.Instance.ShowFullScreenAdCs("gameexit");    
		}
		
		if (GUILayout.Button("Show game gift", GUILayout.Height(80), GUILayout.Width(Screen.width))) 
		{
			AdunionIns.Instance.ShowFullScreenAdCs("gamegift");    
		}

		if (GUILayout.Button("Show default", GUILayout.Height(80), GUILayout.Width(Screen.width))) 
		{
			AdunionIns.Instance.ShowFullScreenAdCs("gamedefault");    
		}
		
		if (GUILayout.Button("Show banner ad", GUILayout.Height(80), GUILayout.Width(Screen.width))) 
		{
			AdunionIns.Instance.ShowBannerAdCs(AdUnionBannerPos.POS_LEFT_BOTTOM);   
		}
	
		GUILayout.Label("Joymeng adunion for unity.");
	}
	
	void Update() {
		// On Android the back key arrives as Escape. Ads are destroyed before Application.Quit so
		// the bridge is released first.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
		{
			AdunionIns.Instance.DestroyAdsCs();
			Application.Quit();
		}
	}
}
