using UnityEngine;

/// <summary>
/// Loading screen on the persistent GameObjectLoading. StateGame enables it and calls loadLevel:
/// at the end of the frame (LateUpdate) it loads the level scene StateGame is on (after
/// sceneLoadingMenu on a restart), and it covers the screen until DataLevel shows the level's first zone.
/// </summary>
public class MenuLoadingLevel : MonoBehaviour
{
	private bool isLoaded;
	
	private bool levelToLoad;
	
	private Texture rectBlack;
	
	public void loadLevel()
	{
		isLoaded = false;
		levelToLoad = true;
		rectBlack = TextureMgr.Instance.getTexture("LOW/Textures/rect");
	}
	
	// LateUpdate, so a level asking for the next one in its Update is not asked again after the load.
	void LateUpdate()
	{
		if(levelToLoad)
		{
			levelToLoad = false;
			Application.LoadLevel(RefStateGame.Instance.getRefStateGame().getCurrentState());
		}
	}
	
	/// <summary>
	/// Called by DataLevel when the first zone of the level is displayed.
	/// </summary>
	public void levelGameIsLoaded()
	{
		isLoaded = true;
		enabled = false;
	}
	
	public bool getIsLoaded()
	{
		return isLoaded;
	}
	
	void OnGUI()
	{
		if(!isLoaded && rectBlack != null)
		{
			GUI.color = Color.black;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), rectBlack);
			GUI.color = Color.white;
		}
	}
}
