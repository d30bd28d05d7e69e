/*
 * Runs the multiplayer character choice screen, with one branch for the shared PC display and one
 * for a player's pad. On the pad, Start builds a 3D store backdrop and GUI rectangles. Update
 * spins the shown character and slides characters in and out. OnGUI lets the player step through
 * the items that are characters, sends the pick to the server and then shows a waiting sign. On
 * the PC, Start draws a prompt and resets both players' choices, and Update waits until both
 * choices are set, picks one client at random to choose the level and loads the level menu.
 */
using System;
using System.Xml.Serialization;
using System.Net.Sockets;

using UnityEngine;

public class MenuChoosePersoMulti : MonoBehaviour {

	/// <summary>
	/// Chooses the branch taken by Start, Update and OnGUI; Start sets it to false before anything
	/// reads it.
	/// </summary>
	private bool isPC = true;
	private Texture m_textureStore;
	private Rect m_rectStore;
	/// <summary>
	/// Screen fractions of the sign's centre. Start overwrites these and the other m_position
	/// fields in place with the pixel top-left corner.
	/// </summary>
	private Vector2 m_positionSignStore = new Vector2(0.5f, 0.109375f);
	private Ratio m_ratio;
	private MasterServer m_masterServer;
	private MasterClient m_masterClient;
	private StateGame _stateGame;

	private Texture _textureBG;
	private Rect rectBG;
	private Texture _textureSignPC;
	private Rect rectSignPC;

	private ScriptFondMenu3D _fond3D;
	private DisplayBtBack _btBack;
	private string prefixe="HIGH";
	private ItemMgr itemMgr;
	private Camera _refMainCamera;
	/// <summary>
	/// Distance along z from the centre where an incoming character is placed before it slides to
	/// the origin.
	/// </summary>
	private float xDeplaceObj = 10f;
	/// <summary>
	/// Index into itemMgr of the character on show; OnGUI moves it only onto items whose getIsPerso
	/// is true.
	/// </summary>
	private int indiceCurrent =0;
	/// <summary>
	/// Spin rate in degrees per second, added to angleModel each frame.
	/// </summary>
	private float speedRotate = 30f;
	private bool moveItem=false;
	private bool toLeft =false;
	/// <summary>
	/// Index of the outgoing item while a slide is running.
	/// </summary>
	private int idDeplace;
	/// <summary>
	/// Y angle of the shown model; it keeps growing and is not wrapped, which Quaternion.Euler
	/// accepts.
	/// </summary>
	private float angleModel =270f;

	private Texture m_textureArrowLeft;
	private Texture m_textureArrowRight;
	private Vector2 m_positionArrowLeft 	= new Vector2(0.16667f, 0.28125f);
	private Vector2 m_positionArrowRight 	= new Vector2(0.8333f, 0.28125f);
	private Rect m_rectArrowLeft;
	private Rect m_rectArrowRight;
	private GUIButton buttonFlecheLeft;
	private GUIButton buttonFlecheRight;


	private Texture m_textureInfoObj;
	private Texture m_textureInfoObjPrice;
	private Vector2 m_positionInfoObj 	= new Vector2(0.5f, 0.921875f);
	private Rect m_rectInfoObj;
	private Texture m_textureSignInfoObj;
	private Vector2 m_positionSignInfoObj 	= new Vector2(0.5f, 0.921875f);
	private Rect m_rectSignInfoObj;
	private GUIStyle m_styleLabelBack;
	private GUIStyle m_styleLabelFrontWhite;
	private GUIStyle m_styleHarabara;	
	private float heightText;
	/// <summary>
	/// Set once this pad has sent its pick; OnGUI then shows only the waiting sign and no arrows or
	/// select button.
	/// </summary>
	private bool isChoosen;
	private Texture textWaitingOtherSelection;
	private Rect rectSignSelection;
	/// <summary>
	/// Stops Update from sending the level messages and loading the scene again on later frames.
	/// </summary>
	private bool isLoadedLevel;
	private string texteBt = "Select";

	void Start() {
		useGUILayout = false;
		m_ratio = Ratio.Instance;
		_stateGame = RefStateGame.Instance.getRefStateGame();	
		prefixe ="LOW";
		isPC=false;


		m_masterClient = GameObject.Find ("GameObjectClientPad").GetComponent<MasterClient> ();
		TextureMgr t=TextureMgr.Instance;
		// The PC branch clears both multiplayer choices to -1 so that Update only moves on once
		// each pad has reported a pick.
		if (isPC) {
			m_masterServer = GameObject.Find ("GameObjectServerPad").GetComponent<MasterServer> ();
			ChoixPlayer.PLAYER_1_MULTI=-1;
			ChoixPlayer.PLAYER_2_MULTI=-1;
			_textureBG			=t.getTexture (prefixe + "/ImgGUI/Background_Menu_Landscape");
			rectBG  			= new Rect(0, 0, Screen.width , Screen.height );
			_textureSignPC		=t.getTexture (prefixe+ "/ImgGUI/Sign_SelectCharacterOnPad");
			// Centres the scaled sign at 50% of the width and about 68% of the height; the same
			// pattern gives rectSignSelection.
			rectSignPC			= new Rect (Screen.width * 0.5f - m_ratio.getCoeff() * _textureSignPC.width * 0.5f, Screen.height * 0.6796875f - m_ratio.getCoeff() * _textureSignPC.height * 0.5f, m_ratio.getCoeff() * _textureSignPC.width, m_ratio.getCoeff() * _textureSignPC.height);
		}else{
			GameObject cameraMain =GameObject.Find("GameObjectTransformCamera/Main Camera");
			cameraMain.GetComponent<ScriptCamera>().Reset();
			_fond3D 			= new ScriptFondMenu3D (true);
			_fond3D.activateCamera ();
			_btBack				= new DisplayBtBack();
			// Places, rotates and scales the store model loaded from Resources as the scene
			// backdrop.
			GameObject objCurrent = (GameObject)Instantiate (Resources.Load ("Store/STORE", typeof(GameObject)));	
			objCurrent.transform.position=new Vector3(-1.85f,0.63f,0f);
			objCurrent.transform.rotation = Quaternion.Euler(new Vector3 (20, 270, 0));
			objCurrent.transform.localScale = new Vector3(1.3f,1.3f,1.3f);
			cameraMain.GetComponent<Camera>().transform.position=new Vector3(3.77f,2.14f,0f);
			itemMgr = new ItemMgr();
			GameObject.Find ("GameObjectTransformCamera/Main Camera").GetComponent<Camera>().transform.position=new Vector3(3.77f,2.14f,0);
			m_textureStore		=t.getTexture(prefixe + "/ImgGUI/Sign_Store");
			textWaitingOtherSelection= t.getTexture(prefixe  + "/ImgGUI/Sign_WaitingOtherPlayerSelection");
			rectSignSelection 	= new Rect(Screen.width*0.5f-m_ratio.getCoeff()*textWaitingOtherSelection.width*0.5f,Screen.height*0.6796875f-m_ratio.getCoeff()*textWaitingOtherSelection.height*0.5f,m_ratio.getCoeff()*textWaitingOtherSelection.width,m_ratio.getCoeff()*textWaitingOtherSelection.height);
			m_textureArrowLeft 	= t.getTexture(prefixe + "/ImgGUI/Boutton_Arrow");
			m_textureArrowRight = t.getTexture(prefixe + "/ImgGUI/Boutton_Arrow_2");
			m_textureInfoObj	= t.getTexture(prefixe + "/ImgGUI/Boutton_ItemInfo");
			m_textureSignInfoObj = t.getTexture(prefixe + "/ImgGUI/Sign_ItemInfo");
			buttonFlecheLeft	= new GUIButton(null, m_textureArrowLeft, m_rectArrowLeft, 	isPC, m_masterClient, _stateGame);
			buttonFlecheRight	= new GUIButton(null, m_textureArrowRight, m_rectArrowRight,isPC,m_masterClient,_stateGame);
			

			// Turns a fraction into a top-left pixel so the scaled texture is centred on that
			// point, e.g. width 1280, texture 200, coeff 1: 0.5*1280 - 200/2 = 540.
			m_positionSignStore.x = Screen.width * m_positionSignStore.x - m_textureStore.width * m_ratio.getCoeff() / 2f;
			m_positionSignStore.y = Screen.height * m_positionSignStore.y  - m_textureStore.height * m_ratio.getCoeff() / 2f;
			m_positionArrowLeft.x = Screen.width * m_positionArrowLeft.x - m_textureArrowLeft.width *  m_ratio.getCoeff() / 2f;
			m_positionArrowLeft.y = Screen.height * m_positionArrowLeft.y  - m_textureArrowLeft.height * m_ratio.getCoeff() / 2f;
			m_positionArrowRight.x = Screen.width * m_positionArrowRight.x - m_textureArrowRight.width * m_ratio.getCoeff() / 2f;
			m_positionArrowRight.y = Screen.height * m_positionArrowRight.y  - m_textureArrowRight.height * m_ratio.getCoeff() / 2f;
			m_positionInfoObj.x = Screen.width * m_positionInfoObj.x - m_textureInfoObj.width * m_ratio.getCoeff() / 2f;
			m_positionInfoObj.y = Screen.height * m_positionInfoObj.y- m_textureInfoObj.height * m_ratio.getCoeff() / 2f;
			m_positionSignInfoObj.x = Screen.width * m_positionSignInfoObj.x - m_textureSignInfoObj.width * m_ratio.getCoeff() / 2f;
			m_positionSignInfoObj.y = Screen.height * m_positionSignInfoObj.y- m_textureSignInfoObj.height * m_ratio.getCoeff() / 2f;
			m_rectArrowLeft = new Rect(m_positionArrowLeft.x, m_positionArrowLeft.y, m_textureArrowLeft.width * m_ratio.getCoeff(), m_textureArrowLeft.height * m_ratio.getCoeff());
			m_rectArrowRight = new Rect(m_positionArrowRight.x, m_positionArrowRight.y, m_textureArrowRight.width * m_ratio.getCoeff(), m_textureArrowRight.height * m_ratio.getCoeff());
			m_rectStore = new Rect(m_positionSignStore.x, m_positionSignStore.y, m_textureStore.width * m_ratio.getCoeff(), m_textureStore.height * m_ratio.getCoeff());
			m_rectInfoObj = new Rect(m_positionInfoObj.x,m_positionInfoObj.y,m_textureInfoObj.width * m_ratio.getCoeff(), m_textureInfoObj.height * m_ratio.getCoeff());
			m_rectSignInfoObj = new Rect(m_positionSignInfoObj.x,m_positionSignInfoObj.y,m_textureSignInfoObj.width * m_ratio.getCoeff(), m_textureSignInfoObj.height * m_ratio.getCoeff());
			// The buttons are built again here because the rectangles they need are only computed
			// on the lines above.
			buttonFlecheLeft   = new GUIButton(null, m_textureArrowLeft, m_rectArrowLeft, 	isPC, m_masterClient, _stateGame);
			buttonFlecheRight  = new GUIButton(null, m_textureArrowRight, m_rectArrowRight, isPC, m_masterClient, _stateGame);
			
			m_styleLabelBack	 = new GUIStyle ();
			m_styleHarabara		 = new GUIStyle ();
			m_styleHarabara.alignment = TextAnchor.MiddleCenter;
			m_styleLabelBack.font=FontUtil.getFontBack(isPC,m_ratio);
			m_styleHarabara.font = FontUtil.getFontPCMobile (isPC,"Font/Harabara32","Font/Harabara16");
			m_styleLabelBack.normal.textColor = Color.black;
			m_styleLabelBack.alignment = TextAnchor.MiddleCenter; 
			m_styleLabelFrontWhite = new GUIStyle();
			
			m_styleLabelFrontWhite.font=FontUtil.getFontFront (isPC,m_ratio);
			m_styleLabelFrontWhite.normal.textColor = Color.white; 
			m_styleLabelFrontWhite.alignment = TextAnchor.MiddleCenter; 
		}
	}

	void Update() {
		if (!isPC) {
			// At 30 degrees per second a full turn takes 12 seconds.
			angleModel+=Time.deltaTime*speedRotate;
			itemMgr.getItemTransform(indiceCurrent).rotation = Quaternion.Euler(new Vector3 (0, angleModel, 0));
			if(moveItem){	
				// Both the outgoing and the incoming item move 10 units per second along z. The
				// incoming one starts at xDeplaceObj (10), so it reaches z = 0 in about one
				// second, is snapped to the origin and the slide ends.
				if(toLeft){
					itemMgr.getItemTransform(idDeplace).position=new Vector3(itemMgr.getItemTransform(idDeplace).position.x,itemMgr.getItemTransform(idDeplace).position.y,itemMgr.getItemTransform(idDeplace).position.z-10f*Time.deltaTime);
					itemMgr.getItemTransform(indiceCurrent).position=new Vector3(itemMgr.getItemTransform(indiceCurrent).position.x,itemMgr.getItemTransform(indiceCurrent).position.y,itemMgr.getItemTransform(indiceCurrent).position.z-10f*Time.deltaTime);
					if(itemMgr.getItemTransform(indiceCurrent).position.z<=0f){
						itemMgr.getItemTransform(indiceCurrent).position=new Vector3(0f,0f,0f);
						moveItem=false;
					}
				}else{
					// The mirror of the left case: the incoming item starts at -xDeplaceObj and
					// moves toward +z until it reaches 0.
					itemMgr.getItemTransform(idDeplace).position=new Vector3(itemMgr.getItemTransform(idDeplace).position.x,itemMgr.getItemTransform(idDeplace).position.y,itemMgr.getItemTransform(idDeplace).position.z+10f*Time.deltaTime);
					itemMgr.getItemTransform(indiceCurrent).position=new Vector3(itemMgr.getItemTransform(indiceCurrent).position.x,itemMgr.getItemTransform(indiceCurrent).position.y,itemMgr.getItemTransform(indiceCurrent).position.z+10f*Time.deltaTime);
					if(itemMgr.getItemTransform(indiceCurrent).position.z>=0f){
						itemMgr.getItemTransform(indiceCurrent).position=new Vector3(0f,0f,0f);
						moveItem=false;
						
					}
				}
			}
		}
		else if (ChoixPlayer.PLAYER_1_MULTI != -1 && ChoixPlayer.PLAYER_2_MULTI != -1 && !isLoadedLevel) {
			isLoadedLevel =true;
			int nbJoueur = 1;
			if (m_masterServer.has2Joueur ()) {
				nbJoueur = 2;
			}

			// The upper bound of Random.Range for ints is exclusive, so ind is 0 or 1 with two
			// clients and always 0 with one.
			int ind = UnityEngine.Random.Range (0, nbJoueur);
			ChoixPlayer.ID_CHOOSE_LEVEL_MULTI = ind;
			// The chosen client receives "yesChooseLevel"; every other client receives
			// "noChooseLevel" followed by the chosen index, e.g. "noChooseLevel1".
			for (int f=0; f<nbJoueur; f++) {
				if(f==ind){
					m_masterServer.sendDataToClient (m_masterServer.getInfoClientByInd (f).m_client, "yesChooseLevel");

				}else{

					m_masterServer.sendDataToClient (m_masterServer.getInfoClientByInd (f).m_client, "noChooseLevel" + ind);
				}
			}

			_stateGame.loadLevel ("sceneMenuLevel");
		}
		
		
	}

	void OnGUI() {
		// True for events other than Layout and Repaint. Textures and labels are drawn when it is
		// false, and the select button is checked when it is true.
		bool isRender = Event.current.type != EventType.Layout && Event.current.type != EventType.Repaint;

		if (isPC) {
			GUI.DrawTexture (rectBG, _textureBG);
			GUI.DrawTexture (rectSignPC, _textureSignPC);
		} else {
			if (!isRender) {
				_fond3D.displayGUILeaves ();
				GUI.DrawTexture (m_rectStore, m_textureStore);
			}
			if (isChoosen) {
				if(!isRender){
				GUI.DrawTexture(rectSignSelection , textWaitingOtherSelection);
				}
			} else {
						// Input is ignored while a slide is running. The index steps back with
						// wrap-around and skips non-character items: with 5 items and index 0 it
						// moves to 4, then to 3 if item 4 is not a character.
						if (buttonFlecheLeft.display (true) && !moveItem) {
							Debug.Log ("clic left");
							moveItem = true;
							toLeft = true;
							idDeplace = indiceCurrent;
							indiceCurrent--;
							if (indiceCurrent < 0) {
								indiceCurrent = itemMgr.getCountItem () - 1;
							}
							while (!itemMgr.getItem (indiceCurrent).getIsPerso()) {
								indiceCurrent--;
								if (indiceCurrent < 0) {
									indiceCurrent = itemMgr.getCountItem () - 1;
								}
							}
							// The incoming character is put at +xDeplaceObj so that Update can
							// slide it toward the origin.
							itemMgr.getItemTransform (indiceCurrent).position = new Vector3 (0f, 0f, xDeplaceObj);
						}
						if (buttonFlecheRight.display (true) && !moveItem) {
							moveItem = true;
							toLeft = false;
							idDeplace = indiceCurrent;
							indiceCurrent++;
							if (indiceCurrent >= itemMgr.getCountItem ()) {
								indiceCurrent = 0;
							}
							while (!itemMgr.getItem (indiceCurrent).getIsPerso()) {
								indiceCurrent++;
								if (indiceCurrent >= itemMgr.getCountItem ()) {
									indiceCurrent = 0;
								}
							}
							itemMgr.getItemTransform (indiceCurrent).position = new Vector3 (0f, 0f, -xDeplaceObj);
						}



					if(!isRender){
							GUI.DrawTexture(m_rectSignInfoObj,m_textureSignInfoObj);
							GUI.DrawTexture(m_rectInfoObj,m_textureInfoObj);
			
							// The title sits 12% and the description 25% down the info sign. The
							// button text sits 36% down the info button.
							float y = m_rectSignInfoObj.y + 0.12f * m_rectSignInfoObj.height;
							string titleCharacter = itemMgr.getItem(indiceCurrent).getTitle();
							float heightLabel = m_styleLabelBack.CalcSize(new GUIContent(titleCharacter)).y;
							// The title is drawn twice in the same rectangle, the black style
							// first and then white, so the white text sits on top of the black.
							GUI.Label(new Rect(0, y, Screen.width, heightLabel), titleCharacter, m_styleLabelBack);
							GUI.Label(new Rect(0, y, Screen.width, heightLabel), titleCharacter, m_styleLabelFrontWhite);
							string description = itemMgr.getItem(indiceCurrent).getDescription();
							heightLabel =  m_styleHarabara.CalcSize(new GUIContent( description)).y;
							y = m_rectSignInfoObj.y + 0.25f * m_rectSignInfoObj.height;
							GUI.Label(new Rect(0,y, Screen.width, heightLabel), description,m_styleHarabara);
							y = m_rectInfoObj.y + 0.36f * m_rectInfoObj.height;
							heightLabel = m_styleLabelFrontWhite.CalcSize(new GUIContent(texteBt)).y;
							
							GUI.Label(new Rect(0, y, Screen.width-10, heightLabel), texteBt, m_styleLabelFrontWhite);
		
					
					}
					// An invisible button over the info rectangle performs the selection. The
					// title is mapped to a number and sent as "_ChoixPlayer" plus that number,
					// e.g. "_ChoixPlayer2".
					if (isRender && GUI.Button (m_rectInfoObj, string.Empty, string.Empty)) {
						
						int numCharacter = ChoixPlayer.titlePersoToID (itemMgr.getItem (indiceCurrent).getTitle ());
						m_masterClient.sendDataToServer ("_ChoixPlayer" + numCharacter);
						isChoosen = true;
					}
				}



		// Escape is counted only during Repaint, so one key press acts once and not once per
		// event.
		if (_btBack.display() || (Input.GetKeyDown(KeyCode.Escape) && Event.current.type == EventType.Repaint)) {
				bool wasConnect=false;
				if(!isPC){
					// The server is told to go back. Only if sending returns false does the pad
					// load the menu itself.
					wasConnect=m_masterClient.sendDataToServer("sceneMenu");
				}
				if(!wasConnect || isPC){
					_stateGame.loadLevel ("sceneMenu");	
				}
				return;
			}
		}


	}
}
