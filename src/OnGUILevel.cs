/*
 * Two OnGUI components read state from a DataLevel on the same object. One draws the level GUI
 * unless the end-of-level screen is showing, and the other draws the current tutorial image.
 */
using UnityEngine;

public class ComponentDisplayGUILevel : MonoBehaviour 
{
	private DataLevel _refDataLevel;

	// Use this for initialization
	void Start () 
	{
		_refDataLevel = GetComponent<DataLevel> ();
		this.useGUILayout = false;
	}		

	void OnGUI()
	{
		if (_refDataLevel.guiIsLoaded == false) 
		{
			return;
		}

		if (_refDataLevel.displayEndLevel == false) 
		{
			_refDataLevel.m_guiLevel.displayGUI();
		}

	}
}
public class ComponentTuto : MonoBehaviour 
{
	private DataLevel _refDataLevel;
	
	// Use this for initialization
	void Start () 
	{
		_refDataLevel = GetComponent<DataLevel> ();
		this.useGUILayout = false;
	}
	
	void OnGUI()
	{
		
		// Only layout and repaint events draw.
		if (Event.current.type != EventType.layout && Event.current.type != EventType.repaint) 
		{
			return;
		}

		if (_refDataLevel.displayImgTUTO) 
		{
			// imgToDisplay is 1-based, so image 1 uses index 0 of both arrays.
			if(_refDataLevel.imgToDisplay != -1)
			{
				GUI.DrawTexture(_refDataLevel.arrayRectTuto[_refDataLevel.imgToDisplay-1] ,_refDataLevel.arrayTextureTuto[_refDataLevel.imgToDisplay-1]);
			}
		}
	}
	
}
