// Stand-in for the Tapjoy plugin (TapjoyPlugin): there is no network, so the connect call fails
// and every ad asked for is answered with its Failed event; asking prints that it was asked for.
// Events fire at once, during the call.
using System;
using UnityEngine;

public static class TapjoyPlugin
{
	public static event Action connectCallSucceeded;
	public static event Action connectCallFailed;
	public static event Action getFullScreenAdSucceeded;
	public static event Action getFullScreenAdFailed;
	public static event Action getDisplayAdSucceeded;
	public static event Action getDisplayAdFailed;

	public static void SetCallbackHandler(string handlerName) { }

	public static void EnableLogging(bool enable) { }

	public static void RequestTapjoyConnect(string appId, string secretKey)
	{
		if (connectCallFailed != null) connectCallFailed();
	}

	public static void GetFullScreenAd()
	{
		Engine.Print("[ad] Tapjoy full screen ad asked for");
		if (getFullScreenAdFailed != null) getFullScreenAdFailed();
	}

	public static void ShowFullScreenAd() { Engine.Print("[ad] Tapjoy full screen ad asked to show"); }

	public static void ShowDisplayAd() { Engine.Print("[ad] Tapjoy display ad asked to show"); }
}
