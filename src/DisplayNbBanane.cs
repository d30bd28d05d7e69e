/*
 * Draws a container sign with the player's banana count near the top right of the screen, from one
 * instance created when the class is first used. The constructor fixes all layout once from the
 * screen size and the Ratio coefficient. It also picks a font size by platform and coefficient.
 * displayGUI then only draws, and draws nothing while the game state reports two players.
 */
using UnityEngine;


public class DisplayNbBanane {

	/// <summary>
	/// Fractions of screen width and height for the container's centre; the constructor overwrites
	/// them with its top-left pixel corner.
	/// </summary>
	private Vector2 _positionContenaire = new Vector2(0.8333333f,0.0703125f);
    private static readonly DisplayNbBanane instance = new DisplayNbBanane();
    private Texture m_textureContenaire;
	private Rect _rectDisplayContenaire;

    private Ratio m_ratio;
	private GUIStyle m_styleLabelFrontWhite;
	private Rect rectDisplayBanane;

    private DataPlayer _instDataPlayer;


	private bool isPC = true;

	private StateGame _stateGame;

    private DisplayNbBanane()
    {
        m_ratio = Ratio.Instance;
		_stateGame = RefStateGame.Instance.getRefStateGame();

		_instDataPlayer = DataPlayer.Instance;

		string theQuality = "HIGH";
		if( Application.platform == RuntimePlatform.Android 
			|| Application.platform == RuntimePlatform.IPhonePlayer){
			theQuality = "LOW";
			isPC = false;
		}


		m_textureContenaire = TextureMgr.Instance.getTexture(theQuality+"/ImgGUI/Sign_BananazContainer");
		float theWidth = m_textureContenaire.width*m_ratio.getCoeff();
		float theHeight = m_textureContenaire.height*m_ratio.getCoeff();

		_positionContenaire.x = Screen.width * _positionContenaire.x - theWidth/2f;
		_positionContenaire.y = Screen.height * _positionContenaire.y - theHeight/2f;

		_rectDisplayContenaire = new Rect (_positionContenaire.x,  _positionContenaire.y, theWidth, theHeight);

		m_styleLabelFrontWhite = new GUIStyle();
		
		// isTablet is false here, so only isPC decides which font table is used.
		bool isTablet = false;
		
		if( isPC || isTablet){
			// On desktop, a coefficient of 0.9 gives size 48, 0.7 gives 36 and 0.5 gives 24; the
			// mobile branch is one size lower in each band, and its top band starts above 0.85
			// rather than 0.8.
			if(m_ratio.getCoeff () > 0.8){
				m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_48") as Font;
			}
			else if(m_ratio.getCoeff () > 0.65){
				m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_36") as Font;
			}
			else{
				m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_24") as Font;
			}
			
		}else{
			
			if(m_ratio.getCoeff () > 0.85){
				m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_36") as Font;
			}
			else if(m_ratio.getCoeff () > 0.65){
				m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_24") as Font;
			}
			else{
				m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_12") as Font;
			}
			
		}
		
		m_styleLabelFrontWhite.normal.textColor = Color.white;
		m_styleLabelFrontWhite.alignment = TextAnchor.MiddleRight;

		// The label box has the container's size but is shifted left by 40% of its width, so
		// right-aligned digits end at 60% across the container.
		rectDisplayBanane = new Rect(_rectDisplayContenaire.x-(_rectDisplayContenaire.width*0.4f),_rectDisplayContenaire.y,_rectDisplayContenaire.width,_rectDisplayContenaire.height);

    }


    public void displayGUI()
    {
		if(_stateGame.has2Player()){
			return;
		}

		GUI.DrawTexture(_rectDisplayContenaire,m_textureContenaire);
			
		GUI.Label(rectDisplayBanane, _instDataPlayer.getNbBanane().ToString(), m_styleLabelFrontWhite);
	
    }


    public static DisplayNbBanane Instance
    {
        get
        {
            return instance;
        }
    }
}
