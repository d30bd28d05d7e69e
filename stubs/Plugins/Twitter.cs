// Stand-in for the Prime31 Twitter plugin for Android (TwitterAndroid, TwitterAndroidManager).
// Sign-in is refused: showLoginDialog fires loginDidFailEvent and nobody is logged in, so
// postUpdate fails.
// Events fire at once, during the call.
using System;

public static class TwitterAndroidManager
{
	public static event Action twitterInitializedEvent;
	public static event Action<string> loginDidSucceedEvent;
	public static event Action<string> loginDidFailEvent;
	public static event Action<object> requestSucceededEvent;
	public static event Action<string> requestFailedEvent;

	internal static void TwitterInitialized() { if (twitterInitializedEvent != null) twitterInitializedEvent(); }
	internal static void LoginDidFail(string error) { if (loginDidFailEvent != null) loginDidFailEvent(error); }
	internal static void RequestFailed(string error) { if (requestFailedEvent != null) requestFailedEvent(error); }
}

public static class TwitterAndroid
{
	public static void init(string consumerKey, string consumerSecret) { TwitterAndroidManager.TwitterInitialized(); }

	public static bool isLoggedIn() { return false; }

	public static void showLoginDialog() { TwitterAndroidManager.LoginDidFail("login refused"); }

	public static void postUpdate(string status) { TwitterAndroidManager.RequestFailed("not logged in"); }
}
