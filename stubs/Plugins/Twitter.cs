// Stand-in for the Prime31 Twitter plugin for Android (TwitterAndroid, TwitterAndroidManager).
// Sign-in is refused: showLoginDialog fires loginDidFailEvent and nobody is logged in, so
// postUpdate fails.
// Events fire at once, during the call.
using System;
using System.Collections.Generic;

public static class TwitterAndroidManager
{
	public static event Action twitterInitializedEvent;
	public static event Action<string> loginDidSucceedEvent;
	public static event Action<string> loginDidFailEvent;
	public static event Action<object> requestSucceededEvent;
	public static event Action<string> requestFailedEvent;

	internal static void TwitterInitialized() { if (twitterInitializedEvent != null) twitterInitializedEvent(); }
	internal static void LoginDidSucceed(string username) { if (loginDidSucceedEvent != null) loginDidSucceedEvent(username); }
	internal static void LoginDidFail(string error) { if (loginDidFailEvent != null) loginDidFailEvent(error); }
	internal static void RequestSucceeded(object response) { if (requestSucceededEvent != null) requestSucceededEvent(response); }
	internal static void RequestFailed(string error) { if (requestFailedEvent != null) requestFailedEvent(error); }
}

public static class TwitterAndroid
{
	static string acceptedUser;	// the login dialog signs in as this user; never set, so it refuses
	static string loggedInUser;

	public static void init(string consumerKey, string consumerSecret) { TwitterAndroidManager.TwitterInitialized(); }

	public static bool isLoggedIn() { return loggedInUser != null; }

	public static void showLoginDialog()
	{
		if (acceptedUser == null)
		{
			TwitterAndroidManager.LoginDidFail("login refused");
			return;
		}
		loggedInUser = acceptedUser;
		TwitterAndroidManager.LoginDidSucceed(loggedInUser);
	}

	/// <summary>Posts only when logged in; the response is the posted status.</summary>
	public static void postUpdate(string status)
	{
		if (loggedInUser == null)
		{
			TwitterAndroidManager.RequestFailed("not logged in");
			return;
		}
		var response = new Dictionary<string, object>
		{
			{ "text", status },
			{ "user", new Dictionary<string, object> { { "screen_name", loggedInUser } } }
		};
		TwitterAndroidManager.RequestSucceeded(response);
	}
}
