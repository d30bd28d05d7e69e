/*
 * Runs a menu screen that connects this device, as a pad client, to a server on a computer over
 * the local network. Start loads and scales the textures and picks a font size that fits the
 * instruction text. It also hands an InterfaceUseMsgFromServer to the scene's MasterClient and to
 * the shared StateGame. OnGUI is a small state machine: 0 shows instructions and a connect button
 * that starts detection, 2 shows the first detected IP, 1 asks for an IP by hand, 3 shows an error
 * and 4 shows success text. A failed setIpServer in states 1 or 2 leads to 3, whose Ok returns to
 * 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuDornezaPadMobile : MonoBehaviour {

	private string ipServer = string.Empty;
	/// <summary>
	/// Seconds of detection with no server listed before the screen switches to manual IP entry.
	/// </summary>
	private float timerMax = 2f;
	string texteOk1 = "You're connected !";
	string texteOk2 = "You can now add a second player in";
	string texteOk3 = "the menu.";
	string texte1 = "Make sure you're connected on the";
	string texte2 = "same Wifi than your computer.";
	string texte3 = "Then Launch the Pad on your";
	string texte4 = "Computer and press connect.";
	/// <summary>
	/// Vertical pixel step between text lines; Start lowers it together with the font size, from 48
	/// down to 12.
	/// </summary>
	int spaceYText = 48;

	string texte1Menu2 = "We found a computer on your";
	string texte2Menu2 = "network with IP :";
	string texte1Menu3 = "Please write down your computer's";
	string texte2Menu3 = "IP :";
	string texteError1 = "Sorry we're not able to make a";
	string texteError2 = "connection with your mobile.";
	string texteError3 = "Please double check your Wi-Fi";
	string texteError4 = "settings and try again.";

	private Texture m_textureMenuBG;
	private Rect rectDisplayBG;

	private Texture m_textureUseDornezaPad;
	private Rect rectUseDornezaPad;

	private Texture m_textureInfoDornezaPad;
	private Rect rectInfoDornezaPad;

	private Texture m_btConnect;
	private Rect rectDisplayConnect;

	private Texture m_btOk;
	private Rect rectDisplayOk;

	private InterfaceUseMsgFromServer interfaceNetwork;
	private GameObject objClientPad;

	private StateGame _stateGame;


	/// <summary>
	/// Seconds since Connect was pressed; it grows only while isDetecting is set.
	/// </summary>
	private float timer;
	private bool isDetecting=false;
	/// <summary>
	/// 1 after the fallback Connect button fails, 0 after it succeeds; while it is 1 a failure
	/// label is drawn on every event.
	/// </summary>
	private int errorConnexion=0;

	private GUIStyle m_styleLabelBack;
	private GUIStyle m_styleLabelFrontWhite;

	/// <summary>
	/// Screen state: 0 instructions, 1 manual IP, 2 detected IP, 3 error, 4 connected.
	/// </summary>
	private int state = 0;

	private Ratio m_ratio;


	private DisplayBtBack btBack;


	private ScriptFondMenu3D _scriptFondMenu3D;


	
	private Texture textDlMobile;
	private Rect rectDlMobile;
	private GUIButton btDlMobile;

	private Texture textSignUsePad;
	private Rect rectSignUsePad;


	// Use this for initialization
	void Start () {
		
		m_ratio = Ratio.Instance;

		btBack = new DisplayBtBack ();

		_scriptFondMenu3D = new ScriptFondMenu3D(false);
		_scriptFondMenu3D.activate();
		
		string theQuality = "HIGH";
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			theQuality = "LOW";
		}
		
		textSignUsePad = Resources.Load(theQuality+"/ImgGUI/Sign_UsePad") as Texture;
		rectSignUsePad = new Rect((float)Screen.width*0.890625f-textSignUsePad.width*m_ratio.getCoeff()/2f,(float)Screen.height*0.1875f-(float)textSignUsePad.height*m_ratio.getCoeff()/2f,(float)textSignUsePad.width*m_ratio.getCoeff(),(float)textSignUsePad.height*m_ratio.getCoeff()); 

		textDlMobile = Resources.Load (theQuality + "/ImgGUI/Boutton_DownloadHomeEdition") as Texture;
		rectDlMobile = new Rect((float)Screen.width*0.11145833f-textDlMobile.width*m_ratio.getCoeff()/2f,(float)Screen.height*0.296875f-(float)textDlMobile.height*m_ratio.getCoeff()/2f,(float)textDlMobile.width*m_ratio.getCoeff(),(float)textDlMobile.height*m_ratio.getCoeff());
		btDlMobile = new GUIButton(null,textDlMobile,rectDlMobile,true,null,_stateGame);

		

		m_textureUseDornezaPad = Resources.Load(theQuality+"/ImgGUI/Sign_UseDornezaPad") as Texture;
		m_textureInfoDornezaPad = Resources.Load(theQuality+"/ImgGUI/Sign_PadInfos") as Texture;
		
		rectUseDornezaPad = new Rect(Screen.width*0.5f-(m_textureUseDornezaPad.width*m_ratio.getCoeff()/2f),Screen.height*220f/1280f-m_textureUseDornezaPad.height*m_ratio.getCoeff()/2f,m_textureUseDornezaPad.width*m_ratio.getCoeff(),m_textureUseDornezaPad.height*m_ratio.getCoeff());

		float widthQr = m_textureInfoDornezaPad.width*m_ratio.getCoeff();
		// widthQr, the scaled width of the info panel, is also the limit the font fitting at the
		// end of Start measures text against.
		rectInfoDornezaPad = new Rect(Screen.width*0.5f-widthQr/2f,Screen.height*950f/1280f-m_textureInfoDornezaPad.height*m_ratio.getCoeff()/2f,widthQr,m_textureInfoDornezaPad.height*m_ratio.getCoeff());
		
		// The shared StateGame is fetched before the network interface and MasterClient are wired
		// to it.
		_stateGame = RefStateGame.Instance.getRefStateGame();
		
		interfaceNetwork = new InterfaceUseMsgFromServer (_stateGame);
		
		// Needs an object with this name carrying a MasterClient in the scene; the client is
		// enabled here and registered on StateGame so other code can reach it.
		objClientPad = GameObject.Find ("GameObjectClientPad");
		MasterClient _masterClient = objClientPad.GetComponent<MasterClient> ();
		
		_masterClient.enabled = true;
		_masterClient.setInterfaceUseMessage (interfaceNetwork);

		_stateGame.setMasterClient(_masterClient);
		
		//load the texture in the ram memory
		
		m_textureMenuBG =  Resources.Load(theQuality+"/ImgGUI/Background_Menu_Landscape") as Texture;
		m_btConnect = Resources.Load(theQuality+"/ImgGUI/Boutton_Connect") as Texture;
		m_btOk = Resources.Load (theQuality + "/ImgGUI/Boutton_Ok") as Texture;

		
		//create the rectangle to display button and background
		rectDisplayBG = new Rect (0.0f,0.0f,Screen.width,Screen.height);
		
		// The y of the Connect and Ok rectangles is set in OnGUI before each use, so only x, width
		// and height matter here.
		rectDisplayConnect = new Rect (Screen.width/2-(m_btConnect.width*m_ratio.getCoeff()/2f),0,m_btConnect.width*m_ratio.getCoeff(),m_btConnect.height*m_ratio.getCoeff());

		rectDisplayOk = new Rect (Screen.width/2-(m_btOk.width*m_ratio.getCoeff()/2f),0,m_btOk.width*m_ratio.getCoeff(),m_btOk.height*m_ratio.getCoeff());

		m_styleLabelBack = new GUIStyle();
		m_styleLabelBack.font = Resources.Load("Font/SMR_Font_BACK_48") as Font;
		m_styleLabelBack.normal.textColor = Color.black;
		m_styleLabelBack.alignment = TextAnchor.MiddleCenter;

		m_styleLabelFrontWhite = new GUIStyle();
		m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_48") as Font;
		m_styleLabelFrontWhite.normal.textColor = Color.white;
		m_styleLabelFrontWhite.alignment = TextAnchor.MiddleCenter;



		// Steps the font down 48, 36, 24, 12 until the first instruction line fits in 90% of the
		// panel width; screens under 550 pixels high start at 36 whatever the width. For example,
		// if texte1 at size 48 measures 500 pixels against a 450 pixel panel (limit 405), size 36
		// is tried next.
		if(m_styleLabelBack.CalcSize(new GUIContent(texte1)).x > widthQr*0.9f || Screen.height < 550){
			spaceYText = 36;
			m_styleLabelBack.font = Resources.Load("Font/SMR_Font_BACK_36") as Font;
			m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_36") as Font;

			if(m_styleLabelBack.CalcSize(new GUIContent(texte1)).x > widthQr*0.9f){
				spaceYText = 24;
				m_styleLabelBack.font = Resources.Load("Font/SMR_Font_BACK_24") as Font;
				m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_24") as Font;

				if(m_styleLabelBack.CalcSize(new GUIContent(texte1)).x > widthQr*0.9f){
					spaceYText = 12;
					m_styleLabelBack.font = Resources.Load("Font/SMR_Font_BACK_12") as Font;
					m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_12") as Font;
				}
			}
		}
	}
	
	
	void OnGUI () {

		// Despite its name, this is true for input events and false for Repaint and Layout, so the
		// static images below are drawn only on those two passes.
		bool isEventRepaint = !(Event.current.type == EventType.Repaint) && !(Event.current.type == EventType.Layout);

		if(!isEventRepaint){


			GUI.DrawTexture (rectDisplayBG, m_textureMenuBG);

			_scriptFondMenu3D.displayGUILeaves();

			GUI.DrawTexture (rectUseDornezaPad, m_textureUseDornezaPad);

			GUI.DrawTexture (rectInfoDornezaPad, m_textureInfoDornezaPad);

			GUI.DrawTexture (rectSignUsePad, textSignUsePad);
			

		}

		// The download button is handled on every event, not only on drawing passes, so it can
		// also receive clicks.
		if (btDlMobile.display (true)) {
			Application.OpenURL ("http://www.game-homepage.example");
		}

		// Text starts 5% into the info panel; each block advances startY by spaceYText per line
		// and by twice that for a gap, then places its button under the last line.
		float startY = rectInfoDornezaPad.y+rectInfoDornezaPad.height*0.05f;
		
		if (state == 0) {
				GUI.Label (new Rect (0, startY, Screen.width, 80), texte1, m_styleLabelBack);
				GUI.Label (new Rect (0, startY, Screen.width, 80), texte1, m_styleLabelFrontWhite);
				startY += spaceYText;
				GUI.Label (new Rect (0, startY, Screen.width, 80), texte2, m_styleLabelBack);
				GUI.Label (new Rect (0, startY, Screen.width, 80), texte2, m_styleLabelFrontWhite);
				startY += spaceYText*2;
				GUI.Label (new Rect (0, startY, Screen.width, 80), texte3, m_styleLabelBack);
				GUI.Label (new Rect (0, startY, Screen.width, 80), texte3, m_styleLabelFrontWhite);
				startY += spaceYText;
				GUI.Label (new Rect (0, startY, Screen.width, 80), texte4, m_styleLabelBack);
				GUI.Label (new Rect (0, startY, Screen.width, 80), texte4, m_styleLabelFrontWhite);
				startY += spaceYText*2;
				rectDisplayConnect.y = startY;
			// Connect is offered only while interfaceNetwork lists no server IP.
			if(interfaceNetwork.getListIpServer().Count == 0){

				// An invisible GUI.Button takes the click and the texture is drawn over it; on a
				// click nothing is drawn and the rest of OnGUI is skipped for this event.
				if (GUI.Button (rectDisplayConnect, "", "")) {
					timer = 0.0f;
					isDetecting = true;
					// Resets the timer and starts the client; from here the timer runs until
					// timerMax passes or the IP list becomes non-empty.
					objClientPad.GetComponent<MasterClient> ().StartClient ();
					return;
				} else {
					GUI.DrawTexture (rectDisplayConnect, m_btConnect);
				}
			}
			
		} else if (state == 1) {
			GUI.Label (new Rect (0, startY, Screen.width, 80), texte1Menu3, m_styleLabelBack);
			GUI.Label (new Rect (0, startY, Screen.width, 80), texte1Menu3, m_styleLabelFrontWhite);
			startY += spaceYText;
			GUI.Label (new Rect (0, startY, Screen.width, 80), texte2Menu3, m_styleLabelBack);
			GUI.Label (new Rect (0, startY, Screen.width, 80), texte2Menu3, m_styleLabelFrontWhite);
			startY += spaceYText*2;

			// The typed IP is kept in ipServer between frames; the fallback field further down
			// edits the same string.
			ipServer = GUI.TextField (new Rect(Screen.width/2-Screen.width/4, startY, Screen.width/2, 80*m_ratio.getCoeff ()), ipServer);
			startY += spaceYText*2;
			rectDisplayOk.y = startY;
			if (GUI.Button (rectDisplayOk, "","") ) {
				// A false result from setIpServer moves to the error screen; on true the state is
				// left unchanged.
				if (!objClientPad.GetComponent<MasterClient> ().setIpServer (ipServer)) {
					state = 3;
				}
			}
			
			GUI.DrawTexture (rectDisplayOk, m_btOk);
		} else if (state == 2) {
			GUI.Label (new Rect (0, startY, Screen.width, 80), texte1Menu2, m_styleLabelBack);
			GUI.Label (new Rect (0, startY, Screen.width, 80), texte1Menu2, m_styleLabelFrontWhite);
			startY += spaceYText;
			GUI.Label (new Rect (0, startY, Screen.width, 80), texte2Menu2, m_styleLabelBack);
			GUI.Label (new Rect (0, startY, Screen.width, 80), texte2Menu2, m_styleLabelFrontWhite);
			startY += spaceYText;

			
			List<string> listMarkup = interfaceNetwork.getListIpServer();
			string message = string.Empty;
			
			if(listMarkup.Count>0){
				// Only the first listed IP is shown and used; with an empty list the message stays
				// empty and that empty string is what Ok passes to setIpServer.
				message = listMarkup[0];
			}
			startY += spaceYText;
			GUI.Label (new Rect (0, startY, Screen.width, 80), message, m_styleLabelBack);
			GUI.Label (new Rect (0, startY, Screen.width, 80), message, m_styleLabelFrontWhite);
			startY += spaceYText*2;
			rectDisplayOk.y = startY;
			if (GUI.Button (rectDisplayOk, "","") ) {
				if (!objClientPad.GetComponent<MasterClient> ().setIpServer (message)) {
					state = 3;
				}
			}
			GUI.DrawTexture (rectDisplayOk, m_btOk);
			
		} else if (state == 3) {

			GUI.Label (new Rect (0, startY, Screen.width, 80), texteError1, m_styleLabelBack);
			GUI.Label (new Rect (0, startY, Screen.width, 80), texteError1, m_styleLabelFrontWhite);
			startY += spaceYText;
			GUI.Label (new Rect (0, startY, Screen.width, 80), texteError2, m_styleLabelBack);
			GUI.Label (new Rect (0, startY, Screen.width, 80), texteError2, m_styleLabelFrontWhite);
			startY += spaceYText;
			GUI.Label (new Rect (0, startY, Screen.width, 80), texteError3, m_styleLabelBack);
			GUI.Label (new Rect (0, startY, Screen.width, 80), texteError3, m_styleLabelFrontWhite);
			startY += spaceYText;
			GUI.Label (new Rect (0, startY, Screen.width, 80), texteError4, m_styleLabelBack);
			GUI.Label (new Rect (0, startY, Screen.width, 80), texteError4, m_styleLabelFrontWhite);
			startY += spaceYText*2;
			rectDisplayOk.y = startY;
			if (GUI.Button (rectDisplayOk, "", "")) {
				// Returns to the instructions with detection stopped and the timer cleared, so a
				// new Connect press starts a fresh timeout.
				state = 0;
				isDetecting = false;
				timer =0;
			}
			GUI.DrawTexture (rectDisplayOk, m_btOk);
		}else if(state == 4){
			// The success text is centred on the screen height rather than placed under the info
			// panel.
			startY = Screen.height/2-100;
			
			GUI.Label (new Rect (0, startY, Screen.width, 80), texteOk1, m_styleLabelBack);
			GUI.Label (new Rect (0, startY, Screen.width, 80), texteOk1, m_styleLabelFrontWhite);
			startY += spaceYText;
			GUI.Label (new Rect (0, startY, Screen.width, 80), texteOk2, m_styleLabelBack);
			GUI.Label (new Rect (0, startY, Screen.width, 80), texteOk2, m_styleLabelFrontWhite);
			startY += spaceYText;
			GUI.Label (new Rect (0, startY, Screen.width, 80), texteOk3, m_styleLabelBack);
			GUI.Label (new Rect (0, startY, Screen.width, 80), texteOk3, m_styleLabelFrontWhite);

			
		}
		
		//affiche le label quand la connexion echoue encore
		if (errorConnexion == 1) {
			// Drawn in any state while errorConnexion is 1, at a fixed unscaled position.
			GUI.Label (new Rect (100, 400, 200, 100), "Connexion impossible avec ce serveur!");
		}
		
		
		//test si le timer pass le temps maximal de la detection
		if (timer > timerMax && interfaceNetwork.getListIpServer().Count == 0 && state == 0 ) {
			// Timeout case: the label, field and button here are drawn only in this one event,
			// because state becomes 1 and the condition fails from the next event on, when the
			// state 1 screen takes over.
			GUI.Label (new Rect (100, 100, 200, 100), "La detection du serveur a Ã©chouÃ©, veuillez taper l'ip du serveur");
			state = 1;
			ipServer = GUI.TextField (new Rect (100, 200, 200, 100), ipServer);
			
			if (GUI.Button (new Rect (300, 200, 100, 100), "Connect!")) {
				// Success clears errorConnexion and failure sets it, which shows or hides the
				// failure label above.
				if (objClientPad.GetComponent<MasterClient> ().setIpServer (ipServer)) {
					errorConnexion = 0;
				} else {
					errorConnexion = 1;
				}
			}
		} else if (interfaceNetwork.getListIpServer().Count > 0 && state == 0) {
			// Any listed IP while in state 0 switches to the detected-IP screen and stops the
			// music through the SoundMgr on the main camera; the check runs only in state 0.
			state = 2;
			//disable the music
			GameObject.Find("GameObjectTransformCamera/Main Camera").GetComponent<SoundMgr>().StopMusic();

			

		}

		// The timer advances once per frame, on the Repaint event.
		if (isDetecting && Event.current.type == EventType.Repaint) {
			timer += Time.deltaTime;
		}

		// Back and Escape work only in states 0 to 2 and load sceneMenu; on the error and success
		// screens both are ignored.
		if (state<3) {
			if (btBack.display() || Input.GetKeyDown(KeyCode.Escape)) {
				
				_stateGame.loadLevel ("sceneMenu");
	   
			}
		}
			
	}

}
