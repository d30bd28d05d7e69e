/*
 * A Unity component that, while enabled, handles Twitter plugin events to post a score tweet. When
 * initialization finishes, it posts at once if the user is logged in, and otherwise opens the
 * login dialog; a successful login then posts. A successful request that follows a post calls
 * incrBanane(500) and sets MenuEndLevelGameObj.hasTweeted. A failed login or request clears the
 * MenuEndLevelGameObj flags.
 */
using UnityEngine;

public class TwitterAndroidEventListener : MonoBehaviour
{
	
	/// <summary>
	/// This is inserted as-is into the tweet text, so it must hold the score before post runs.
	/// </summary>
	public static string bestScore = string.Empty;
	
	bool isJustPost = false;
	
	void OnEnable()
	{
		// Listen to all twitter events
		TwitterAndroidManager.loginDidSucceedEvent += loginDidSucceedEvent;
		TwitterAndroidManager.loginDidFailEvent += loginDidFailEvent;
		
		TwitterAndroidManager.requestSucceededEvent += requestSucceededEvent;
		TwitterAndroidManager.requestFailedEvent += requestFailedEvent;
		
		TwitterAndroidManager.twitterInitializedEvent += twitterInitializedEvent;


	}

	/// <summary>
	/// Removes exactly the handlers that OnEnable added, so a disabled listener gets no further
	/// static events.
	/// </summary>
	void OnDisable()
	{
		// Remove all event handlers
		TwitterAndroidManager.loginDidSucceedEvent -= loginDidSucceedEvent;
		TwitterAndroidManager.loginDidFailEvent -= loginDidFailEvent;
		
		TwitterAndroidManager.requestSucceededEvent -= requestSucceededEvent;
		TwitterAndroidManager.requestFailedEvent -= requestFailedEvent;
		
		TwitterAndroidManager.twitterInitializedEvent -= twitterInitializedEvent;
	}

	void loginDidSucceedEvent( string username )
	{
		Debug.Log( "loginDidSucceedEvent.  username: " + username );
		this.post();
	}
	
	
	void loginDidFailEvent( string error )
	{
		Debug.Log( "loginDidFailEvent. error: " + error );
		
		MenuEndLevelGameObj.hasTweet =false;
	}
	
	
	void requestSucceededEvent( object response )
	{
		Debug.Log( "requestSucceededEvent" );
		Prime31.Utils.logObject( response );
		
		// Only a request that follows post() gives the reward. Resetting the flag afterwards stops
		// a later successful request from rewarding again.
		if (isJustPost) {
			DataPlayer.Instance.incrBanane(500);
			MenuEndLevelGameObj.hasTweeted= true;
			
		}
		
		isJustPost = false;
	}
	
	
	void requestFailedEvent( string error )
	{
		Debug.Log( "requestFailedEvent. error: " + error );
		
		
		MenuEndLevelGameObj.hasTweet =false;
		MenuEndLevelGameObj.hasTweeted= false;
	}
	
	private void post(){
		isJustPost = true;
		
		TwitterAndroid.postUpdate("The world ends now, run for your life ! I made "+bestScore+ " pts on #SuperMonkeyRun game-studio.example/supermonkeyrun/game");
		
	}
	
	void twitterInitializedEvent()
	{
		Debug.Log( "twitterInitializedEvent" );
		
		if( TwitterAndroid.isLoggedIn() )
			this.post();
		else
			TwitterAndroid.showLoginDialog();
	
	}
}
