/*
 * Prepares level 1: picks texture quality by platform, sets the camera far plane to FAR_CAMERA,
 * and places the level 1 background under objTranslate with a fixed pose. Once the loading menu
 * reports the level loaded, it starts the level 1 ambiance and music loops.
 */
using UnityEngine;

public class ScriptLevel1 : MonoBehaviour 
{
	private const int FAR_CAMERA = 90;
	
	private MenuLoadingLevel _menuLoadingLevel;
	
	private SoundMgr _soundMgr;
	
	private bool musicLaunched;
	
	public Transform objTranslate;
	
	void Start()
	{
		string qualityTexture = "HIGH";
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			qualityTexture = "LOW";
		}
		
		Camera tCam = GameObject.Find("GameObjectTransformCamera/Main Camera").camera;
		
		tCam.far = FAR_CAMERA;

		GameObject gameObj = Instantiate(Resources.Load(qualityTexture+"/Prefab/Models/Objects/Level1/Fond_Level1")) as GameObject;
		
		Transform tObj = gameObj.transform;
		
		tObj.localPosition = new Vector3(0f, -26f, 23.5f);
		tObj.localEulerAngles = new Vector3(0, 2.9f, 0);
		tObj.localScale = new Vector3(-1f, 1f, -1f);
		
		//child level
		tObj.parent = objTranslate;
		
		// -- StateGame instance
		_soundMgr = RefStateGame.Instance.getRefStateGame().getSoundMgr();
		
		_menuLoadingLevel = GameObject.Find("GameObjectLoading").GetComponent<MenuLoadingLevel>();
	}
	
	void Update()
	{
		if(!musicLaunched &&  _menuLoadingLevel.getIsLoaded())
		{
			_soundMgr.PlayAmbianceLoop("Level_1_Ambiance");
			_soundMgr.PlayMusicLoop2("Level_1_Musique");
			
			musicLaunched = true;
			// Destroying the whole GameObject ends the polling, so the sounds start once; any
			// other component on that object is removed too.
			Destroy(gameObject);
		}
	}
	
}
