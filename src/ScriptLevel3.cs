/*
 * Builds the level 3 scenery: two mountain copies, the second flipped upside down below the first,
 * a matte backdrop and a slowly turning cloud layer, all parented to objTranslate. It starts the
 * level 3 sounds once loading is reported. In LateUpdate it eases both mountains' yaw toward 20
 * degrees in 3D zones and toward 0 otherwise.
 */
using UnityEngine;

public class ScriptLevel3 : MonoBehaviour {

	private Transform transM1;
	private Transform transM2;
	
	public Transform objTranslate;
	
	private MenuLoadingLevel _menuLoadingLevel;
	
	private SoundMgr _soundMgr;
	
	private bool musicLaunched;
		
	/// <summary>
	/// Measured in degrees per second, so a full swing between 0 and 20 takes two seconds.
	/// </summary>
	private float speedAngle = 10f;
	
	/// <summary>
	/// Starts at 20, the 3D-zone target, so in a 3D zone the mountains do not move on the first
	/// frames.
	/// </summary>
	private float currentAngle = 20;
	
	void Start()
	{
		string qualityTexture = "HIGH";
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			qualityTexture = "LOW";
		}
		
		Camera tCam = GameObject.Find("GameObjectTransformCamera/Main Camera").camera;
		
		// The large far plane keeps scenery placed thousands of units away, such as the mountains,
		// within camera range.
		tCam.far = 8500;
		
		// Mountain
		Object tObjMountain = Resources.Load(qualityTexture+"/Prefab/Models/Objects/level3/Level_3_Environment_Mountain");
		GameObject gameObjMountain = Instantiate(tObjMountain, new Vector3(-1700, -700, 1100), Quaternion.identity) as GameObject;
		gameObjMountain.transform.localScale = new Vector3(1.9f, 1.9f, 2.3f);
		transM1 = gameObjMountain.transform;
		
		// Mountain 2
		GameObject gameObjMountain2 = Instantiate(tObjMountain, new Vector3(-1700, -4400, 1100), Quaternion.identity) as GameObject;
		// A Y scale of -1.9 turns this copy upside down; it sits 3700 units below the first.
		gameObjMountain2.transform.localScale = new Vector3(1.9f, -1.9f, 2.3f);
		transM2 = gameObjMountain2.transform;
		
		transM1.rotation = Quaternion.Euler(new Vector3(0f, currentAngle, 0f));
		transM2.rotation = Quaternion.Euler(new Vector3(0f, currentAngle, 0f));
		
		// Mat & Clouds
		GameObject gameObjMat = Instantiate(Resources.Load(qualityTexture+"/Prefab/Models/Objects/level3/Level_3_Environment_Matte"), new Vector3(0f, -1300f, 0f), Quaternion.Euler(new Vector3(0, 170, 0))) as GameObject;
		
		GameObject gameObjClouds = Instantiate(Resources.Load(qualityTexture+"/Models/Objects/level3/Level_3_Environment_Matte_Clouds"), new Vector3(0f, -1300f, 0f), Quaternion.identity) as GameObject;
		gameObjClouds.AddComponent<RotateObj>();
		
		_soundMgr = RefStateGame.Instance.getRefStateGame().getSoundMgr();
		
		_menuLoadingLevel = GameObject.Find("GameObjectLoading").GetComponent<MenuLoadingLevel>();
		
		transM1.parent = objTranslate;
		transM2.parent = objTranslate;
		gameObjClouds.transform.parent = objTranslate;
		gameObjMat.transform.parent = objTranslate;
	}
	
	void LateUpdate()
	{
		// The bare reference test uses Unity's object truthiness, which is false when the
		// component is missing or destroyed. This component is never disabled, because the
		// mountain easing has to keep running.
		if(!musicLaunched && (_menuLoadingLevel && _menuLoadingLevel.getIsLoaded()))
		{
			_soundMgr.PlayAmbianceLoop("Level_3_Ambiance");
			_soundMgr.PlayMusicLoop2("Level_3_Musique");
			
			musicLaunched = true;
		}
		
		// -- update transform mountain
		if(StateCurrentZone.currentZoneIs3D)
		{
			
			if(currentAngle < 20f)
			{
				currentAngle += speedAngle * Time.deltaTime;
				
				// The clamp stops overshoot: at 19.5 with a deltaTime of 0.1 the sum is 20.5,
				// which becomes 20.
				if(currentAngle > 20f)
				{
					currentAngle = 20f;
				}
				
				transM1.rotation = Quaternion.Euler(new Vector3(0f, currentAngle, 0f));
				transM2.rotation = Quaternion.Euler(new Vector3(0f, currentAngle, 0f));
				
			}
			
			
			
		}else{
			
			if(currentAngle > 0f)
			{
				currentAngle -= speedAngle * Time.deltaTime;
				
				if(currentAngle < 0f)
				{
					currentAngle = 0f;
				}
				
				transM1.rotation = Quaternion.Euler(new Vector3(0f, currentAngle, 0f));
				transM2.rotation = Quaternion.Euler(new Vector3(0f, currentAngle, 0f));
				
			}
			
		}
		
	}
	
}
