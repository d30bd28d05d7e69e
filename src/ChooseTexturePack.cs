/*
 * Adds a UIToolkit whose texture pack comes from a LOW folder on Android and iOS or a HIGH folder
 * elsewhere, then disables this component.
 */
using UnityEngine;

public class ChooseTexturePack : MonoBehaviour 
{
	public string textureName;
	public Material matUI;

	void Awake()
	{
		string levelQuality = "HIGH";

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			levelQuality = "LOW";
		}
	
		UIToolkit ui = gameObject.AddComponent<UIToolkit>();
		ui.layer = 1;
		ui.material = matUI;
		ui.texturePackerConfigName = levelQuality + "/" + textureName;

		this.enabled = false;

	}

}
