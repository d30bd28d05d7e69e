/*
 * Sets up the level scene: LOW textures on Android and iPhone and HIGH elsewhere, a camera far
 * plane of 90 on every platform, and the level 1 background placed under objTranslate. Update
 * waits for the loading menu to report loaded, starts the ambiance and music once, then disables
 * itself.
 */
using UnityEngine;

public class ScriptLevel0 : MonoBehaviour {
	
	private MenuLoadingLevel _menuLoadingLevel;
	
	private SoundMgr _soundMgr;
	
	private bool musicLaunched;
	
	public Transform objTranslate;
	
	void Start()
	{
		Camera tCam = GameObject.Find("GameObjectTransformCamera/Main Camera").camera;
		
		string qualityTexture = "HIGH";
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			qualityTexture = "LOW";
			tCam.far = 90f;
		}
		else
		{	
			tCam.far = 90f;
		}

		GameObject gameObj = Instantiate(Resources.Load(qualityTexture+"/Prefab/Models/Objects/Level1/Fond_Level1")) as GameObject;
		
		Transform tObj = gameObj.transform;
		
		tObj.localPosition = new Vector3(0f, -26f, 23.5f);
		tObj.localEulerAngles = new Vector3(0, 2.9f, 0);
		// Scaling X and Z by -1 is the same as turning the model 180 degrees about Y.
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
			enabled = false;
		}
	}
	
}
