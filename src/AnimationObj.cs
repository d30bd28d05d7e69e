/*
 * Moves an object back and forth between two local positions once setPositionBaseAndAnim has
 * supplied them, but only while its stored z lies 1 to 70 units ahead of
 * staticDistanceLevel._distanceLevel. Objects whose name contains Enemy_1_C or Enemy_2_D instead
 * drift sideways toward the Player-tagged object once within 12 units. OnPauseGame toggles a flag
 * that freezes Update.
 */
using UnityEngine;

public class AnimationObj : MonoBehaviour
{
	public float nbTimeToDoAnim = 1;
	public bool currentSensBtoA = true;
	public bool isInit;
	public Vector3 _positionBase;
	public Vector3 _positionAnim;
	
	public float nbTimeCurrent;
	
	public Transform myTransform;
	
	public int myPosZ = (int)1e6;
	public int distanceWithPlayer = (int)1e4;
	
	public bool moveToJukyIfClosed;
	public Transform transformPlayer;
	public bool closeJuky;

	public bool inPause;

	// Use this for initialization
	private void Awake ()
	{
		closeJuky = false;
		currentSensBtoA = true;
		
		myTransform = transform;
	}

	public void reset()
	{
		currentSensBtoA=true;
	}

	public void setPositionBaseAndAnim(Vector3 positionBase,Vector3 positionAnim,int nbFrame)
	{
		isInit = true;
		
		// Each frame counts as 0.02 seconds, so 50 frames gives a 1 second leg.
		nbTimeToDoAnim = nbFrame * 0.02f;
		nbTimeCurrent = 0;
		
		_positionBase = positionBase;
		_positionAnim = positionAnim;

		closeJuky = false;
		moveToJukyIfClosed = false;
		
		string namePrefab = gameObject.name;
		if (namePrefab.IndexOf("Enemy_1_C", System.StringComparison.Ordinal) != -1 
		    || namePrefab.IndexOf("Enemy_2_D", System.StringComparison.Ordinal) != -1) 
		{
			moveToJukyIfClosed = true;
			
			GameObject _player = GameObject.FindGameObjectWithTag("Player");
			if (_player) 
			{
				transformPlayer = _player.transform;
			}
		}

		// The z used for the distance checks is taken once here and truncated to an int.
		myPosZ = (int)myTransform.position.z;
	}
	
	
	// Update is called once per frame
	void Update ()
	{

		if (inPause)
		{
			return;
		}
		if (transformPlayer == null) 
		{
			GameObject _player = GameObject.FindGameObjectWithTag("Player");
			if (_player) 
			{
				transformPlayer = _player.transform;
			}
			else
			{
				return;
			}
		}

		distanceWithPlayer = (int)(myPosZ - staticDistanceLevel._distanceLevel);

		if (isInit == false 
		    || myPosZ - staticDistanceLevel._distanceLevel > 70 
		    || myPosZ - staticDistanceLevel._distanceLevel < 1) 
		{
			return;
		}


		if (closeJuky == false
		    && moveToJukyIfClosed == true 
		    && myPosZ - staticDistanceLevel._distanceLevel < 12)
		{
			closeJuky = true;
		}

		if (closeJuky) 
		{
			Vector3 posLocal = myTransform.position;
			// Closes 10% of the remaining x gap to the player each frame, so a gap of 5 becomes
			// 4.5. The back-and-forth motion stops from here on.
			myTransform.position = new Vector3 (posLocal.x + 0.1f * (transformPlayer.position.x - posLocal.x), 
			                                    posLocal.y, 
			                                    posLocal.z);
			return;
		}

		if (currentSensBtoA) 
		{
			
			// The lerp factor can exceed 1 on the last frame. Vector3.Lerp clamps it, and the next
			// leg then starts from the other end with the timer at zero.
			myTransform.localPosition = Vector3.Lerp(_positionBase,_positionAnim ,nbTimeCurrent/nbTimeToDoAnim) ;
			nbTimeCurrent += (Time.deltaTime);
			
			if (nbTimeCurrent >= nbTimeToDoAnim) 
			{
				currentSensBtoA = false;
				nbTimeCurrent = 0;
			}
		}
		else 
		{
			myTransform.localPosition = Vector3.Lerp(_positionAnim,_positionBase ,nbTimeCurrent/nbTimeToDoAnim) ;
			nbTimeCurrent += (Time.deltaTime);
			
			if (nbTimeCurrent >= nbTimeToDoAnim) 
			{
				currentSensBtoA = true;
				nbTimeCurrent = 0;
			}
		}
	}

	private void OnPauseGame()
	{
		inPause = !inPause;
	}
}
