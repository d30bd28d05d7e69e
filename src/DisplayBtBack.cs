/*
 * Builds a back button from a texture chosen by platform quality. The button is scaled by the
 * shared Ratio coefficient and centred one sixth across and 1180/1280 down the screen. It is then
 * wrapped in a GUIButton that callers draw on each GUI pass through display, after an optional
 * caleBotLeft.
 */
using UnityEngine;

public class DisplayBtBack {

	private Texture m_textureBack;
	private Rect rectDisplayBack;

	private Ratio m_ratio;

	private GUIButton buttonBackScaleAuto;

	public DisplayBtBack(){

		m_ratio = Ratio.Instance;

		string theQuality = "HIGH";
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			theQuality = "LOW";
		}

		m_textureBack = TextureMgr.Instance.getTexture(theQuality+"/ImgGUI/Boutton_Back");
		rectDisplayBack = new Rect((float)Screen.width*1f/6f-m_textureBack.width*m_ratio.getCoeff ()/2f,(float)Screen.height*1180f/1280f-(float)m_textureBack.height*m_ratio.getCoeff()/2f,(float)m_textureBack.width*m_ratio.getCoeff (),(float)m_textureBack.height*m_ratio.getCoeff ());

		// Auto scaling is turned on only for the HIGH texture set, which non-mobile builds load.
		buttonBackScaleAuto = new GUIButton(null,m_textureBack,rectDisplayBack,theQuality == "HIGH"?true:false,null,null);
	
	}


	/// <summary>
	/// Moves the button to the bottom-left corner.
	/// </summary>
	public void caleBotLeft(){

		rectDisplayBack.x = 0f;
		rectDisplayBack.y = Screen.height-rectDisplayBack.height;
		// The button copy is refreshed through setRectIfChanged, so getRectBack and the drawn
		// button keep the same rectangle.
		buttonBackScaleAuto.setRectIfChanged(rectDisplayBack);

	}

	public bool display(){

		return buttonBackScaleAuto.display(true);
	}

	public Rect getRectBack(){
		return rectDisplayBack;
	}
}
