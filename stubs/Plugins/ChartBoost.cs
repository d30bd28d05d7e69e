// Stand-in for the Prime31 ChartBoost plugin for Android (ChartBoostAndroid): no ad is ever
// shown; asking for one prints that it was asked for.
using UnityEngine;

public static class ChartBoostAndroid
{
	public static void init(string appId, string appSignature) { }

	public static void onStart() { }

	public static void showInterstitial(string location)
	{
		Engine.Print("[ad] ChartBoost interstitial asked for" + (location == null ? "" : " (" + location + ")"));
	}
}
