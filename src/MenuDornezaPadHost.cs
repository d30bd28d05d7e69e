/*
 * Shows the screen that tells the player how to connect a mobile pad over Wi-Fi, and shows this
 * machine's local IP. Start loads the textures and builds rectangles from screen fractions, scaled
 * by the ratio coefficient. It then enables and starts the MasterServer on the scene's pad object
 * and links a message listener to it in both directions. Last, it picks the largest label font
 * whose first line fits the info panel. OnGUI draws during Repaint and Layout and handles the
 * disconnect button on other events. Both the back and disconnect-all paths stop or disconnect the
 * server before loading the main menu scene.
 */
using UnityEngine;

public class MenuDornezaPadHost : MonoBehaviour
{
	#region Texture and Position

	private Texture m_textureMenuBG;
	/// <summary>
	/// Covers the whole screen; the background is drawn first so every other element lies on top of
	/// it.
	/// </summary>
	private Rect rectDisplayBG;

	private Texture m_textureUseDornezaPad;
	private Rect rectUseDornezaPad;
	private Texture m_textureInfoDornezaPad;
	private Rect rectInfoDornezaPad;
	private Texture textDlMobile;
	private Rect rectDlMobile;
	private Texture m_textureDisconnectAll;
	private Rect rectDisconnectAll;

	#endregion

	#region Class fields

	private StateGame _stateGame;

	private MasterServer m_masterServer;

	#endregion

	#region Variables

	private string localIP;

	private GUIStyle m_styleLabelBack;
	private GUIStyle m_styleLabelFrontWhite;

	private Ratio m_ratio;

	private DisplayBtBack btBack;

	private ScriptFondMenu3D _scriptFondMenu3D;

	private GUIButton btDlMobile;

	private string texte1 = "Make sure you're connected on your";
	private string texte2 = "Wifi then launch the Dorneza Pad on";
	private string texte3 = "your mobile and press connect.";
	private string texte4 = "If you're asked to write down your IP,";
	private string texte5 = "here it is : ";

	/// <summary>
	/// Vertical step in pixels between text lines; Start keeps it equal to the loaded font size
	/// (48, 36, 24 or 12).
	/// </summary>
	private int spaceYText = 48;

	#endregion

	#region Init

	// Use this for initialization
	void Start()
	{
		m_ratio = Ratio.Instance;
		btBack = new DisplayBtBack();
		_stateGame = RefStateGame.Instance.getRefStateGame();

		// Textures LOW ou HIGH
		string quality = "HIGH";
		quality = "LOW";

		TextureMgr s_TextureMgr = TextureMgr.Instance;

		this.m_textureMenuBG = s_TextureMgr.getTexture (quality+"/ImgGUI/Background_Menu_Landscape");

		this.m_textureUseDornezaPad = s_TextureMgr.getTexture (quality+"/ImgGUI/Sign_UseDornezaPad");
		this.m_textureInfoDornezaPad = s_TextureMgr.getTexture (quality+"/ImgGUI/Sign_PadInfos");

		this.textDlMobile = s_TextureMgr.getTexture(quality+"/ImgGUI/Boutton_DownloadMobileEdition");

		// Centers the button on a point at about 10.8% of width and 18% of height by subtracting
		// half the scaled size. Example: on a 1280-wide screen with a 200 px texture and
		// coefficient 1, x = 138.67 - 100 = 38.67.
		rectDlMobile = new Rect(0.108333334f * Screen.width - (textDlMobile.width * m_ratio.getCoeff()) / 2,
		                        0.1796875f * Screen.height - (textDlMobile.height * m_ratio.getCoeff()) / 2,
		                        textDlMobile.width * m_ratio.getCoeff(),
		                        textDlMobile.height * m_ratio.getCoeff());
		btDlMobile = new GUIButton(null, textDlMobile, rectDlMobile, true, null, _stateGame);


		// The vertical fraction 220/1280 places the sign as if on a 1280-high reference layout,
		// and the horizontal term centers it.
		this.rectUseDornezaPad = new Rect(Screen.width * 0.5f - (0.5f * this.m_textureUseDornezaPad.width * this.m_ratio.getCoeff()),
		                               Screen.height * 220f/1280f - (0.5f * this.m_textureUseDornezaPad.height * this.m_ratio.getCoeff()),
		                               (this.m_textureUseDornezaPad.width * this.m_ratio.getCoeff()),
		                               (this.m_textureUseDornezaPad.height * this.m_ratio.getCoeff()));

		// Kept in a local because the font-fitting checks at the end of Start also use this scaled
		// panel width.
		float width = (this.m_textureInfoDornezaPad.width * this.m_ratio.getCoeff());

		// Centered horizontally, with its center at 950/1280 of screen height.
		this.rectInfoDornezaPad = new Rect(Screen.width * 0.5f - (width / 2),
                                        Screen.height * 950f/1280f - (0.5f * this.m_textureInfoDornezaPad.height * this.m_ratio.getCoeff()),
		                                width,
		                                (this.m_textureInfoDornezaPad.height * this.m_ratio.getCoeff()));

		this._scriptFondMenu3D = new ScriptFondMenu3D(false);
		this._scriptFondMenu3D.activate();

		this.rectDisplayBG = new Rect(0, 0, Screen.width, Screen.height);

		// Start the server to listener to the Dorneza Pad
		GameObject gameObjectServer = GameObject.Find("GameObjectServerPad");
		// The scene must hold an object named GameObjectServerPad with a MasterServer component,
		// or these calls throw a NullReferenceException.
		gameObjectServer.GetComponent<MasterServer>().enabled = true;
		gameObjectServer.GetComponent<MasterServer>().StartServer();

		InterfaceUseMsgControl toInitListener = new InterfaceUseMsgControl(RefStateGame.Instance.getRefStateGame());

		this.m_masterServer = GameObject.Find("GameObjectServerPad").GetComponent<MasterServer>();

		// The listener and the server each get a reference to the other, so either side can call
		// into the other.
		toInitListener.setMasterServer(this.m_masterServer);
		this.m_masterServer.setInterfaceUseMessage(toInitListener);

		// This check runs only once, at Start. The disconnect texture and its rect are set only
		// when two players are already connected, which is why OnGUI checks the texture for null.
		if (this.m_masterServer.has2Joueur())
		{
			texte1 = "2 Dorneza Pads are now connected";
			this.m_textureDisconnectAll = s_TextureMgr.getTexture(quality+"/ImgGUI/Boutton_DisconnectAllPads");
			
			// Centered at 89% of screen width and 18.75% of screen height, with the same scaling
			// as the other elements.
			this.rectDisconnectAll = new Rect(Screen.width * 0.890625f - ((this.m_textureDisconnectAll.width
			                                                               * this.m_ratio.getCoeff()) / 2),
			                                  Screen.height * 0.1875f - ((this.m_textureDisconnectAll.height
			                                                              * this.m_ratio.getCoeff()) / 2),
			                                  (this.m_textureDisconnectAll.width
			                                   * this.m_ratio.getCoeff()),
			                                  (this.m_textureDisconnectAll.height
			                                   * this.m_ratio.getCoeff()));
		}


		localIP = Network.player.ipAddress;

		// Each line is drawn twice in the same rect, first with the black style and then with the
		// white one, to layer the two fonts.
		m_styleLabelBack = new GUIStyle();
		m_styleLabelBack.font = Resources.Load("Font/SMR_Font_BACK_48") as Font;
		m_styleLabelBack.normal.textColor = Color.black;
		m_styleLabelBack.alignment = TextAnchor.MiddleCenter;

		m_styleLabelFrontWhite = new GUIStyle();
		m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_48") as Font;
		m_styleLabelFrontWhite.normal.textColor = Color.white;
		m_styleLabelFrontWhite.alignment = TextAnchor.MiddleCenter;

		// Only texte1 is measured, against 90% of the panel width. Each failed check drops one
		// font size, 48 to 36 to 24 to 12, and spaceYText moves with it.
		if(m_styleLabelBack.CalcSize(new GUIContent(texte1)).x > width *0.9f) 
		{
			spaceYText = 36;
			m_styleLabelBack.font = Resources.Load("Font/SMR_Font_BACK_36") as Font;
			m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_36") as Font;
			if (m_styleLabelBack.CalcSize(new GUIContent(texte1)).x > width *0.9f) 
			{
				spaceYText = 24;
				m_styleLabelBack.font = Resources.Load("Font/SMR_Font_BACK_24") as Font;
				m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_24") as Font;
				if (m_styleLabelBack.CalcSize(new GUIContent(texte1)).x > width *0.9f) 
				{
					spaceYText = 12;
					m_styleLabelBack.font = Resources.Load("Font/SMR_Font_BACK_12") as Font;
					m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_12") as Font;
				}
			}
		}
	}

	#endregion


	#region MonoBehaviour

	private void OnGUI()
	{
		// Drawing happens only on Repaint and Layout; all other event types are treated as input.
		bool isInputEvent = Event.current.type != EventType.Repaint && Event.current.type != EventType.Layout;

		if(!isInputEvent)
		{
			GUI.DrawTexture(this.rectDisplayBG, m_textureMenuBG);
			
			this._scriptFondMenu3D.displayGUILeaves();

			GUI.DrawTexture(this.rectUseDornezaPad, m_textureUseDornezaPad);
			GUI.DrawTexture(this.rectInfoDornezaPad, m_textureInfoDornezaPad);
			// The text block starts 10% of the panel height below the panel's top edge.
			float posY = rectInfoDornezaPad.y + 0.1f * rectInfoDornezaPad.height;

			GUI.Label(new Rect(0,posY , Screen.width, 80), texte1, m_styleLabelBack);
			GUI.Label(new Rect(0,posY , Screen.width, 80), texte1, m_styleLabelFrontWhite);

			// The connection instructions and the IP appear only while has2Joueur is false.
			if(!m_masterServer.has2Joueur()){
				posY += spaceYText;
				
				GUI.Label(new Rect(0,posY , Screen.width, 80), texte2, m_styleLabelBack);
				GUI.Label(new Rect(0, posY, Screen.width, 80), texte2, m_styleLabelFrontWhite);

				posY += spaceYText;
				
				GUI.Label(new Rect(0, posY, Screen.width, 80), texte3, m_styleLabelBack);
				GUI.Label(new Rect(0, posY, Screen.width, 80), texte3, m_styleLabelFrontWhite);

				// A double step leaves one blank line between the two paragraphs.
				posY += spaceYText * 2;
				
				GUI.Label(new Rect(0, posY, Screen.width, 80), texte4, m_styleLabelBack);
				GUI.Label(new Rect(0, posY, Screen.width, 80), texte4, m_styleLabelFrontWhite);

				posY += spaceYText;
				
				GUI.Label(new Rect(0, posY, Screen.width, 80), texte5, m_styleLabelBack);
				GUI.Label(new Rect(0, posY, Screen.width, 80), texte5, m_styleLabelFrontWhite);

				posY += spaceYText;
				
				GUI.Label(new Rect(0, posY, Screen.width, 80), localIP, m_styleLabelBack);
				GUI.Label(new Rect(0, posY, Screen.width, 80), localIP, m_styleLabelFrontWhite);
			}

		}

		// The null check skips this block when two players connected after Start, because
		// rectDisconnectAll was never computed in that case.
		if (this.m_masterServer.has2Joueur() && this.m_textureDisconnectAll != null)
		{
			// An invisible button with an empty style catches the click, and the texture is drawn
			// separately on Repaint. The server disconnects before the scene changes.
			if(isInputEvent && GUI.Button(this.rectDisconnectAll, string.Empty, string.Empty))
			{
				this.m_masterServer.disconnectAll();
				 this._stateGame.loadLevel("sceneMenu");
			}

			if(!isInputEvent)
			{
				GUI.DrawTexture(this.rectDisconnectAll, m_textureDisconnectAll);
			}
			
		}

		// Called on every OnGUI event, so the button can both draw and react to input.
		if (btDlMobile.display(true)){
			Application.OpenURL("http://www.padgame.example/app/mobile");
		}


		// Stops server identification before returning to the menu scene.
		if (btBack.display())
		{
			this.m_masterServer.StopServerIdentitification();
			this._stateGame.loadLevel("sceneMenu");
		}
	}

	#endregion
}
