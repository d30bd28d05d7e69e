using UnityEngine;

public class MenuLevel : MonoBehaviour {

	private Vector2 m_positionArrowLeft = new Vector2 (0.16667f, 0.28125f);

	private Texture m_textureMenuBG;
	private Rect rectDisplayBG;

	private Texture m_textureArrowLeft;
	private Rect m_rectArrowLeft;
	
	private Vector2 m_positionArrowRight = new Vector2 (0.8333f, 0.28125f);
	
	private Texture m_textureArrowRight;
	private Rect m_rectArrowRight;

	private Texture m_textureLevel0;
	private Texture m_textureLevel1;
	private Texture m_textureLevel2;
	private Texture m_textureLevel3;
	private Texture m_textureStat;
	
	private float posYDisplayLevel = 0.6796875f;	
	
	private Rect rectDisplayLevel1;
	private Rect rectDisplayLevel2;
	private Rect rectDisplayLevel3;	
	private Rect rectDisplayLevel0;
	private Rect rectDisplayStat;
	
	private int posXMiddleRect;
	private int posXRightRect;
	
	private StateGame _stateGame;
	private MasterClient m_masterClient;
	private Ratio m_ratio;
	
	private Vector2 m_positionSignLevel = new Vector2 (0.5f, 0.09375f);
	private Texture m_textureSignLevel;
	
	private Rect m_rectInfoObj;
	private Vector2 m_positionInfoObj = new Vector2 (0.5f, 0.921875f);
	
	private Rect m_rectSignLevel;
	
	private GUIStyle m_styleLabelFrontWhite;
	
	private const string textPrice2 = "20.000"; 
	private const string textPrice3 = "50.000"; 
	
	private string textXP1, textXP2,textXP3;
	private Vector2 sizeTexte1,sizeTexte2,sizeTexte3;
	
	private ScriptFondMenu3D _scriptFond3D;
	
	private bool isPC = true;
	private DisplayNbBanane displayNbBanane;

	private DisplayBtBack dBtBack;

	private bool displayGUI = true;
	
	private bool moveItem;
	private bool toLeft;
	private int indiceCurrent;
	private int idDeplace;
	
	private Rect rectEject;
	private Rect rectArrive;
	
	private GUIButton buttonFlecheLeft;
	private GUIButton buttonFlecheRight;
	private GUIButton buttonLevel0;
	private GUIButton buttonLevel1;
	private GUIButton buttonStat1;
	private GUIButton buttonStat2;
	private GUIButton buttonStat3;
	
	private Texture textureLvl2NoBought;
	private Texture textureLvl3NoBought;
	
	private bool displayPriceLvl2;
	private bool displayPriceLvl3;
	private Texture m_textureInfoObjPrice;
	
	private Texture texturePersoChooseLevel;
	
	private Texture textureNoEnoughBanane;
	private Rect rectNoEnoughBanane;
	private bool displayNoEnough;
	private float timeCurrentDisplayNoEnough;
	private float maxTimeDisplayNoEnough = 5f; //s
	
	private float timecurrentToInput = 0f;
	private float timeMaxToInput = 0.4f; //in s
	
	//NeedMoreCoins
	private Texture textureNeedMoreCoins;
	private Rect rectNeedMoreCoins;
	private GUIButton btMoreCoins;
	
	private string prefixe;

	// Facebook
	private Texture _textureFB;
	private Rect _rectFB;
	private float _posYDisplayFB;
	private bool _FBUP = true;
	
	// Use this for initialization
	void Start () {
		
		_stateGame = RefStateGame.Instance.getRefStateGame ();
		_stateGame.getSoundMgr().PlayMusicMenu();
		m_ratio = Ratio.Instance;
		
		float coeff = m_ratio.getCoeff();
		
		TextureMgr referenceTexture = TextureMgr.Instance;

		#if (UNITY_STANDALONE) 
			prefixe = "UP";
			isPC = true;
		#else
			prefixe = "LOW";
			isPC = false;
		#endif

		m_masterClient = GameObject.Find ("GameObjectClientPad").GetComponent<MasterClient> ();
		
		_textureFB = referenceTexture.getTexture(prefixe+"/ImgGUI/Boutton_Facebook");
		_rectFB = new Rect(
			Screen.width*0.8802083f-_textureFB.width*coeff*0.5f
			,Screen.height*0.875f-_textureFB.height*coeff*0.5f
			,_textureFB.width*coeff
			,_textureFB.height*coeff);

		_posYDisplayFB = _rectFB.y;
		
		m_textureArrowLeft = referenceTexture.getTexture (prefixe+"/ImgGUI/Boutton_Arrow");
		m_textureArrowRight = referenceTexture.getTexture (prefixe+"/ImgGUI/Boutton_Arrow_2");
		
		m_textureSignLevel = referenceTexture.getTexture (prefixe+"/ImgGUI/Sign_Levels");
		
		m_textureMenuBG= referenceTexture.getTexture (prefixe+"/ImgGUI/Background_Menu_Landscape");
		
		m_textureLevel0 =referenceTexture.getTexture (prefixe+"/ImgGUI/Boutton_Level0");
		m_textureLevel1=referenceTexture.getTexture (prefixe+"/ImgGUI/Boutton_Level1");
		m_textureLevel2=referenceTexture.getTexture (prefixe+"/ImgGUI/Boutton_Level2");
		m_textureLevel3=referenceTexture.getTexture (prefixe+"/ImgGUI/Boutton_Level3");
		m_textureStat=referenceTexture.getTexture (prefixe+"/ImgGUI/Boutton_LevelStats");


		// afficher boutons perso1 et perso2
		if(isPC && _stateGame.has2Player()){ 
			if(ChoixPlayer.ID_CHOOSE_LEVEL_MULTI ==0 || ChoixPlayer.ID_CHOOSE_LEVEL_MULTI ==1){
				texturePersoChooseLevel = referenceTexture.getTexture(prefixe+"/ImgGUI/Sign_Player"+(ChoixPlayer.ID_CHOOSE_LEVEL_MULTI+1)+"SelectLevel");
			}
		}
		if(!isPC && _stateGame.has2Player()){ 
			if(ChoixPlayer.CHOOSE_LEVEL_MULTI==false){
				texturePersoChooseLevel = referenceTexture.getTexture(prefixe+"/ImgGUI/Sign_Player"+(ChoixPlayer.ID_CHOOSE_LEVEL_MULTI+1)+"SelectLevel");
			}
		}



		//posX
		m_positionSignLevel.x = Screen.width*m_positionSignLevel.x -m_textureSignLevel.width*coeff*0.5f;
		m_positionSignLevel.y = Screen.height*m_positionSignLevel.y -m_textureSignLevel.height*coeff*0.5f;
		
		m_rectSignLevel = new Rect(m_positionSignLevel.x
			, m_positionSignLevel.y
			, m_textureSignLevel.width*coeff 
			, m_textureSignLevel.height*coeff);
		

		rectDisplayBG = new Rect(0, 0, Screen.width, Screen.height);
		
		posYDisplayLevel = Screen.height*posYDisplayLevel-m_textureLevel1.height*coeff/2;
		
		m_positionArrowLeft.x = Screen.width*m_positionArrowLeft.x -m_textureArrowLeft.width*coeff*0.5f;
		m_positionArrowLeft.y = Screen.height*m_positionArrowLeft.y -m_textureArrowLeft.height*coeff*0.5f;
		
		
		m_positionArrowRight.x = Screen.width*m_positionArrowRight.x -m_textureArrowRight.width*coeff*0.5f;
		m_positionArrowRight.y = Screen.height*m_positionArrowRight.y -m_textureArrowRight.height*coeff*0.5f;
		
		
		int sx =m_textureLevel0.width;
		
		rectDisplayLevel0.width = sx*coeff;
		rectDisplayLevel1.width = sx*coeff;
		rectDisplayLevel2.width = sx*coeff;
		rectDisplayLevel3.width = sx*coeff;
		sx = m_textureLevel0.height;
		rectDisplayLevel0.height = sx*coeff;
		rectDisplayLevel1.height = sx*coeff;
		rectDisplayLevel2.height = sx*coeff;
		rectDisplayLevel3.height = sx*coeff;
		
		rectDisplayStat=new Rect(0, 0, m_textureStat.width*coeff, m_textureStat.height*coeff);
		
		posXMiddleRect = (int)(Screen.width*0.5f-rectDisplayLevel1.width*0.5f);
		posXRightRect = Screen.width;
		
		rectDisplayLevel1.x = posXMiddleRect;
		rectDisplayLevel1.y = posYDisplayLevel;
		
		rectDisplayLevel0.x = posXRightRect;
		rectDisplayLevel0.y = posYDisplayLevel;
		
		rectDisplayLevel2.x = posXRightRect;
		rectDisplayLevel2.y = posYDisplayLevel;
		
		rectDisplayLevel3.x = posXRightRect+posXRightRect-posXMiddleRect;
		rectDisplayLevel3.y = posYDisplayLevel;
		
		
		m_styleLabelFrontWhite = new GUIStyle ();
		m_styleLabelFrontWhite.font = FontUtil.getFontFront (isPC,m_ratio);
		m_styleLabelFrontWhite.normal.textColor = Color.white;
		m_styleLabelFrontWhite.alignment = TextAnchor.UpperCenter;
		
		
		int nAchievment = AchievmentMgr.Instance.getLstAchievmentLvl1().nAchievmentDone();
		if(nAchievment<10){
			textXP1 = "0"+nAchievment;
		}else{
			textXP1 = ""+nAchievment;
		}
		
		nAchievment = AchievmentMgr.Instance.getLstAchievmentLvl2().nAchievmentDone();
		if(nAchievment<10){
			textXP2 = "0"+nAchievment;
		}else{
			textXP2 = ""+nAchievment;
		}
		
		nAchievment = AchievmentMgr.Instance.getLstAchievmentLvl3().nAchievmentDone();
		if(nAchievment<10){
			textXP3 = "0"+nAchievment;
		}else{
			textXP3 = ""+nAchievment;
		}

		sizeTexte1 = m_styleLabelFrontWhite.CalcSize(new GUIContent(textXP1));
		sizeTexte2 = m_styleLabelFrontWhite.CalcSize (new GUIContent (textXP2));
		sizeTexte3 = m_styleLabelFrontWhite.CalcSize(new GUIContent(textXP3));

		
		_scriptFond3D = new ScriptFondMenu3D (false);
		_scriptFond3D.activate ();
		
		displayNbBanane = DisplayNbBanane.Instance;

		dBtBack = new DisplayBtBack ();
		
		//GUIButton
		m_rectArrowLeft = new Rect(
			m_positionArrowLeft.x
			,m_positionArrowLeft.y
			,m_textureArrowLeft.width*coeff
			,m_textureArrowLeft.height*coeff);
		
		m_rectArrowRight = new Rect(
			m_positionArrowRight.x
			,m_positionArrowRight.y
			,m_textureArrowRight.width*coeff
			,m_textureArrowRight.height*coeff);
		
		buttonFlecheLeft = new GUIButton (null,m_textureArrowLeft, m_rectArrowLeft,isPC,m_masterClient, _stateGame);
		buttonFlecheRight = new GUIButton (null,m_textureArrowRight, m_rectArrowRight,isPC,m_masterClient, _stateGame);
		
		buttonLevel0 = new GUIButton (null, m_textureLevel0,rectDisplayLevel0,isPC,m_masterClient, _stateGame);
		buttonLevel1 = new GUIButton (null, m_textureLevel1,rectDisplayLevel1,isPC,m_masterClient, _stateGame);
		
		buttonStat1 = new GUIButton (null,m_textureStat,rectDisplayStat,isPC,m_masterClient, _stateGame);
		buttonStat2 = new GUIButton (null,m_textureStat,rectDisplayStat,isPC,m_masterClient, _stateGame);
		buttonStat3 = new GUIButton (null,m_textureStat,rectDisplayStat,isPC,m_masterClient, _stateGame);
		
		if(isPC || (m_masterClient != null && !m_masterClient.hasIpServer())){
			displayPriceLvl2 = !DataPlayer.Instance.getLevel2IsUnlocked();
			displayPriceLvl3 = !DataPlayer.Instance.getLevel3IsUnlocked();
		}else{
			displayPriceLvl2 = !ChoixPlayer.LEVEL_2_UNLOCKED_PC;
			displayPriceLvl3 = !ChoixPlayer.LEVEL_3_UNLOCKED_PC;
		}

		if(displayPriceLvl2 || displayPriceLvl3){
			m_textureInfoObjPrice = referenceTexture.getTexture (prefixe+"/ImgGUI/Boutton_ItemPrice");
			
			m_rectInfoObj = new Rect(
				m_positionInfoObj.x
				,m_positionInfoObj.y
				,m_textureInfoObjPrice.width*coeff
				,m_textureInfoObjPrice.height*coeff);
			
			if(displayPriceLvl2){				
				textureLvl2NoBought = referenceTexture.getTexture (prefixe+"/ImgGUI/Sign_Buy_Level_2");
			}else{
				m_textureLevel2 = referenceTexture.getTexture (prefixe+"/ImgGUI/Boutton_Level2");
			}
			if(displayPriceLvl3){
				textureLvl3NoBought = referenceTexture.getTexture (prefixe+"/ImgGUI/Sign_Buy_Level_3");
			}else{
				m_textureLevel3= referenceTexture.getTexture (prefixe+"/ImgGUI/Boutton_Level3");
			}
			
			if(!isPC){
				textureNeedMoreCoins = referenceTexture.getTexture (prefixe+"/ImgGUI/Boutton_NeedMoreCoins");//boutton NeedMoreCoins
				
				rectNeedMoreCoins = new Rect(0.875f*Screen.width-textureNeedMoreCoins.width*coeff*0.5f,0.8359375f*Screen.height-textureNeedMoreCoins.height*coeff*0.5f,textureNeedMoreCoins.width*coeff,textureNeedMoreCoins.height*coeff);
				
				btMoreCoins = new GUIButton ("sceneMenuBuyCoins",textureNeedMoreCoins,rectNeedMoreCoins,isPC,m_masterClient, _stateGame);
				
				MenuBuyCoins.sceneBack = "sceneMenuLevel";
			}
		}

		
		
    }

	public void stopDisplayGUI(){
		displayGUI = false;
	}
	
	private void buyLevel(int nlevel){
		int nBananeForUnlocked = 0;
		if(nlevel == 2){
			nBananeForUnlocked = 20000;
		}else if(nlevel == 3){
			nBananeForUnlocked = 50000;
		}
		
		if(DataPlayer.Instance.getNbBanane()<nBananeForUnlocked){
			displayNoEnough = true;
			timeCurrentDisplayNoEnough = 0;
		}else{
			if(nlevel == 2){
				DataPlayer.Instance.setLevel2Unlocked();
				displayPriceLvl2 = false;
			}else if(nlevel == 3){
				DataPlayer.Instance.setLevel3Unlocked();
				displayPriceLvl3 = false;
			}
	
			DataPlayer.Instance.decrBanane(nBananeForUnlocked);
			
			if(isPC && _stateGame.getMasterServer().hasClientConnected()){
				_stateGame.getMasterServer().sendStateLevelToAllClient();
			}
		}
		checkPriceLvl2_3();
	}
	
	private void checkPriceLvl2_3(){
		if(!displayPriceLvl2 && m_textureLevel2== null){
			m_textureLevel2= TextureMgr.Instance.getTexture (prefixe+"/ImgGUI/Boutton_Level2");
		}

		if(!displayPriceLvl3 && m_textureLevel3== null){
			m_textureLevel3= TextureMgr.Instance.getTexture (prefixe+"/ImgGUI/Boutton_Level3");
		}
	}

	// Rect is a struct: a slide that ends sets the level's own rect, not a copy.
	private void setRectDisplayLevel(int id, Rect rect){
		if(id == 0){
			rectDisplayLevel1 = rect;
		}else if(id == 1){
			rectDisplayLevel2 = rect;
		}else if(id == 2){
			rectDisplayLevel3 = rect;
		}else{
			rectDisplayLevel0 = rect;
		}
	}

	void OnGUI(){
		if (!displayGUI) {
			return;
		}

		bool drawNotGUI = Event.current.type != EventType.Repaint 
			&& Event.current.type!=EventType.Layout;

		if(drawNotGUI && timecurrentToInput<timeMaxToInput){
			return;
		}else{
			if(timecurrentToInput<timeMaxToInput && Event.current.type == EventType.Repaint){timecurrentToInput+=Time.deltaTime;}
		}

		// Clic sur le boutton FB
		if(drawNotGUI && indiceCurrent == 0 && !DataPlayer.Instance.fbClicked() && GUI.Button(_rectFB, string.Empty,string.Empty)){
			Application.OpenURL("http://social.example/pages/example-page");
			DataPlayer.Instance.setTrueFBClicked();
		}


		if(!isPC && m_masterClient != null && m_masterClient.hasIpServer()){
			displayPriceLvl2 = !ChoixPlayer.LEVEL_2_UNLOCKED_PC;
			displayPriceLvl3 = !ChoixPlayer.LEVEL_3_UNLOCKED_PC;
		}
		
		if(isPC && _stateGame.getMasterServer().hasClientConnected()){
			if(ChoixPlayer.DORNEZA_WANT_BUY_LVL_2 && displayPriceLvl2){
				buyLevel(2);
			}if(ChoixPlayer.DORNEZA_WANT_BUY_LVL_3 && displayPriceLvl3){
				buyLevel(3);
			}

			
			ChoixPlayer.DORNEZA_WANT_BUY_LVL_2 = false;
			ChoixPlayer.DORNEZA_WANT_BUY_LVL_3 = false;
			
			if(ChoixPlayer.MOVE_LEVEL  && !_stateGame.getMasterServer().has2Joueur()){
				
				moveItem = true;
				toLeft = ChoixPlayer.ToLeft;
				idDeplace = ChoixPlayer.ID_DEPLACE;
				indiceCurrent = ChoixPlayer.ID_CURRENT;
				ChoixPlayer.MOVE_LEVEL = false;
				if(!toLeft){
					if(indiceCurrent == 0){
						rectDisplayLevel1.x = -rectDisplayLevel1.width;
					}else if(indiceCurrent == 1){
						rectDisplayLevel2.x = -rectDisplayLevel2.width;
					}else if(indiceCurrent == 2){
						rectDisplayLevel3.x = -rectDisplayLevel3.width;
					}else{
						rectDisplayLevel0.x = -rectDisplayLevel0.width;
					}			
				}else{
					if(indiceCurrent == 0){
						rectDisplayLevel1.x = posXRightRect;
					}else if(indiceCurrent == 1){
						rectDisplayLevel2.x = posXRightRect;
					}else if(indiceCurrent == 2){
						rectDisplayLevel3.x = posXRightRect;
					}else{
						rectDisplayLevel0.x = posXRightRect;
					}
				}
			}
		}
		
		checkPriceLvl2_3();

		if(moveItem && Event.current.type == EventType.Repaint){
			float speed = 600*Time.deltaTime;
			
			if(toLeft){
				Rect rectC;
				if(idDeplace == 0){
					rectDisplayLevel1.x-=speed;
					rectC = rectDisplayLevel1;
				}else if(idDeplace == 1){
					rectDisplayLevel2.x-=speed;
					rectC = rectDisplayLevel2;
				}else if(idDeplace == 2){
					rectDisplayLevel3.x-=speed;
					rectC = rectDisplayLevel3;
				}else{
					rectDisplayLevel0.x-=speed;
					rectC = rectDisplayLevel0;
				}
				
				Rect rectA;
				if(indiceCurrent == 0){
					rectDisplayLevel1.x-=speed;
					rectA = rectDisplayLevel1;
				}else if(indiceCurrent == 1){
					rectDisplayLevel2.x-=speed;
					rectA = rectDisplayLevel2;
				}else if(indiceCurrent == 2){
					rectDisplayLevel3.x-=speed;
					rectA = rectDisplayLevel3;
				}else{
					rectDisplayLevel0.x-=speed;
					rectA = rectDisplayLevel0;
				}
				
				if(rectA.x<=Screen.width*0.5f-rectA.width*0.5f){
					rectA.x = Screen.width*0.5f-rectA.width*0.5f;
					rectC.x = -rectC.width;
					setRectDisplayLevel(indiceCurrent, rectA);
					setRectDisplayLevel(idDeplace, rectC);
					moveItem = false;
				}
			}else{
				Rect rectC;
				if(idDeplace == 0){
					rectDisplayLevel1.x+=speed;
					rectC = rectDisplayLevel1;
				}else if(idDeplace == 1){
					rectDisplayLevel2.x+=speed;
					rectC = rectDisplayLevel2;
				}else if(idDeplace == 2){
					rectDisplayLevel3.x+=speed;
					rectC = rectDisplayLevel3;
				}else{
					rectDisplayLevel0.x+=speed;
					rectC = rectDisplayLevel0;
				}
				
				Rect rectA;
				if(indiceCurrent == 0){
					rectDisplayLevel1.x+=speed;
					rectA = rectDisplayLevel1;
				}else if(indiceCurrent == 1){
					rectDisplayLevel2.x+=speed;
					rectA = rectDisplayLevel2;
				}else if(indiceCurrent == 2){
					rectDisplayLevel3.x+=speed;
					rectA = rectDisplayLevel3;
				}else{
					rectDisplayLevel0.x+=speed;
					rectA = rectDisplayLevel0;
				}
				
				if(rectA.x>Screen.width*0.5f-rectA.width*0.5f){
					rectA.x = Screen.width*0.5f-rectA.width*0.5f;
					rectC.x = Screen.width;
					setRectDisplayLevel(indiceCurrent, rectA);
					setRectDisplayLevel(idDeplace, rectC);
					moveItem = false;
				}
				
			}
		}
		
		
		if(!drawNotGUI){
			//background
			GUI.DrawTexture (rectDisplayBG, m_textureMenuBG);

			// Dessine les feuilles GUI
			_scriptFond3D.displayGUILeaves();
		}
		
		// afficher perso au bon endroit pour jouer
		if(isPC && _stateGame.has2Player()){ 
			if(!drawNotGUI){
				GUI.DrawTexture (rectDisplayLevel1,texturePersoChooseLevel);
			}
			return;
		}
		if(!isPC && _stateGame.has2Player() && ChoixPlayer.CHOOSE_LEVEL_MULTI == false){
			 if(!drawNotGUI){
				GUI.DrawTexture (rectDisplayLevel1,texturePersoChooseLevel);
			}
			return;		
		}


		//bouton level	
		rectDisplayStat.x = rectDisplayLevel1.x+rectDisplayLevel1.width*0.2f;
		rectDisplayStat.y = rectDisplayLevel1.y+0.64f*rectDisplayLevel1.height;

		//Stat
		if(!_stateGame.has2Player()){ 
			if(GUI.Button (rectDisplayStat,"","") && !moveItem){
				_stateGame.setLastLevel("sceneLevel1");
				_stateGame.loadLevel("sceneMenuStat");
				return;
			}
		}

		buttonLevel0.setRectIfChanged(rectDisplayLevel0);
		if(buttonLevel0.display(false) && !moveItem ){
			
			bool b=false;
			if(!isPC){
				b = m_masterClient.sendDataToServer("sceneLevel0");
			}
			if(!b||isPC){
				_stateGame.loadLevel("sceneLevel0");
				displayGUI = false;
			}
			return;
		}

		buttonLevel1.setRectIfChanged(rectDisplayLevel1);
		if(buttonLevel1.display(false) && !moveItem ){
			bool b=false;
			if(!isPC){
				b = m_masterClient.sendDataToServer("sceneLevel1");
			}
			if(!b||isPC){
				_stateGame.loadLevel("sceneLevel1");
				displayGUI = false;
			}
			return;
		}

		if(!_stateGame.has2Player()){ 
			buttonStat1.setRectIfChanged(rectDisplayStat);
			buttonStat1.display(true);
			GUI.Label(new Rect(rectDisplayLevel1.x+rectDisplayLevel1.width*0.65f-sizeTexte1.x/2f
			               ,rectDisplayLevel1.y+rectDisplayLevel1.height*0.77f-sizeTexte1.y/2f
			               ,sizeTexte1.x,sizeTexte1.y),textXP1,m_styleLabelFrontWhite);
		}


		if(!displayPriceLvl2){
			rectDisplayStat.x = rectDisplayLevel2.x+rectDisplayLevel1.width*0.2f;
			rectDisplayStat.y = rectDisplayLevel2.y+0.64f*rectDisplayLevel1.height;
			
			//Stat
			if(!_stateGame.has2Player()){ 
				if(GUI.Button (rectDisplayStat,"","") && !moveItem){
					_stateGame.setLastLevel("sceneLevel2");
					_stateGame.loadLevel("sceneMenuStat");
					return;
				}
			}
		}
		
		
		if(!displayPriceLvl2 && GUI.Button(rectDisplayLevel2,"","") ){
			bool b = false;
			if(!isPC){
				b = m_masterClient.sendDataToServer("sceneLevel2");
			}
			if(!b||isPC){
				_stateGame.loadLevel("sceneLevel2");
				displayGUI = false;
			}
			return;
		}


		if(!drawNotGUI){
			if(!displayPriceLvl2){
				GUI.DrawTexture(rectDisplayLevel2,m_textureLevel2);
			}else{
				GUI.DrawTexture(rectDisplayLevel2,textureLvl2NoBought);
			}
		}

		if(!displayPriceLvl2 ){			
			if(!_stateGame.has2Player()){ 
				buttonStat2.setRectIfChanged(rectDisplayStat);
				buttonStat2.display(true);
				GUI.Label(new Rect(rectDisplayLevel2.x+rectDisplayLevel2.width*0.65f-sizeTexte2.x/2f
				           ,rectDisplayLevel2.y+rectDisplayLevel2.height*0.77f-sizeTexte2.y/2f
				           ,sizeTexte2.x,sizeTexte2.y),textXP2,m_styleLabelFrontWhite);
			}
		}else{
			m_rectInfoObj.x = rectDisplayLevel2.x+rectDisplayLevel1.width*0.3f;
			m_rectInfoObj.y = rectDisplayLevel2.y+0.64f*rectDisplayLevel1.height;
			GUI.DrawTexture(m_rectInfoObj,m_textureInfoObjPrice);
			float y = m_styleLabelFrontWhite.CalcSize (new GUIContent (textPrice2)).y;
			
			float posY = m_rectInfoObj.y+0.35f*m_rectInfoObj.height;
				
			GUI.Label(new Rect(m_rectInfoObj.x-20f,posY,m_rectInfoObj.width,y),textPrice2,m_styleLabelFrontWhite);
			
			if(GUI.Button (m_rectInfoObj,"","")){
				if(!isPC && m_masterClient.hasIpServer()){
					m_masterClient.sendDataToServer("_buyLevel2");
				}else{
					buyLevel(2);
				}
			}
		}

		if(!displayPriceLvl3){
			rectDisplayStat.x = rectDisplayLevel3.x+rectDisplayLevel1.width*0.2f;
			rectDisplayStat.y = rectDisplayLevel3.y+0.64f*rectDisplayLevel1.height;
			
			//Stat
			if(!_stateGame.has2Player()){ 
				if(GUI.Button (rectDisplayStat,"","") && !moveItem){
					_stateGame.setLastLevel("sceneLevel3");
					_stateGame.loadLevel("sceneMenuStat");
					return;
				}
			}
		}

		
		if(!displayPriceLvl3 && GUI.Button(rectDisplayLevel3,"","") ){
			bool b = false;
			if(!isPC){
				b = m_masterClient.sendDataToServer("sceneLevel3");
			}
			if(!b||isPC){
				_stateGame.loadLevel("sceneLevel3");
				displayGUI = false;
			}
			return;
		}


		if(!drawNotGUI){
			if(!displayPriceLvl3){
				GUI.DrawTexture(rectDisplayLevel3,m_textureLevel3);
			}else{
				GUI.DrawTexture(rectDisplayLevel3,textureLvl3NoBought);
			}
		}

		if(!displayPriceLvl3 ){			
			if(!_stateGame.has2Player()){ 
				buttonStat3.setRectIfChanged(rectDisplayStat);
				buttonStat3.display(true);
				GUI.Label(new Rect(rectDisplayLevel3.x+rectDisplayLevel3.width*0.65f-sizeTexte3.x/2f
				           ,rectDisplayLevel3.y+rectDisplayLevel3.height*0.77f-sizeTexte3.y/2f
				           ,sizeTexte3.x,sizeTexte3.y),textXP3,m_styleLabelFrontWhite);
			}
		}else{
			m_rectInfoObj.x = rectDisplayLevel3.x+rectDisplayLevel1.width*0.3f;
			m_rectInfoObj.y = rectDisplayLevel3.y+0.64f*rectDisplayLevel1.height;
			GUI.DrawTexture(m_rectInfoObj,m_textureInfoObjPrice);
			float y = m_styleLabelFrontWhite.CalcSize (new GUIContent (textPrice3)).y;
			float posY = m_rectInfoObj.y+0.35f*m_rectInfoObj.height;
			GUI.Label(new Rect(m_rectInfoObj.x-20f,posY,m_rectInfoObj.width,y),textPrice3,m_styleLabelFrontWhite);
			
			if(GUI.Button (m_rectInfoObj,"","")){
				if(!isPC && m_masterClient.hasIpServer()){
					m_masterClient.sendDataToServer("_buyLevel3");
				}else{	
					if(DataPlayer.Instance.getNbBanane()<50000){
						displayNoEnough = true;
						timeCurrentDisplayNoEnough = 0;
					}else{
						buyLevel(3);
					}
				}
			}
		}
			
		if(!drawNotGUI){
			GUI.DrawTexture (m_rectSignLevel,m_textureSignLevel);
		}
		
		
		
		//exit 
		if(dBtBack.display () || Input.GetKeyDown (KeyCode.Escape)){
			bool b=false;
			if(!isPC){
				b = m_masterClient.sendDataToServer("sceneMenu");
			}
			if(!b||isPC){
				_stateGame.loadLevel("sceneMenu");
			}
			return;
		}
		
		if(buttonFlecheLeft.display(true) && !moveItem){
			moveItem = true;
			toLeft = false;
			idDeplace = indiceCurrent;
			indiceCurrent--;
			if(indiceCurrent<0){
				indiceCurrent = 3;
			}
			
			if(!isPC){
				m_masterClient.sendDataToServer("_moveLevel0"+idDeplace+"#"+indiceCurrent);
			}
			
			if(indiceCurrent == 0){
				rectDisplayLevel1.x = -rectDisplayLevel1.width;
			}else if(indiceCurrent == 1){
				rectDisplayLevel2.x = -rectDisplayLevel2.width;
			}else if(indiceCurrent == 2){
				rectDisplayLevel3.x = -rectDisplayLevel3.width;
			}else{
				rectDisplayLevel0.x = -rectDisplayLevel0.width;
			}
		}
		
		if(buttonFlecheRight.display(true) && !moveItem){
			moveItem = true;
			toLeft = true;
			idDeplace = indiceCurrent;
			indiceCurrent++;
			if(indiceCurrent>=4){
				indiceCurrent = 0;
			}
			
			
			if(!isPC){
				m_masterClient.sendDataToServer("_moveLevel1"+idDeplace+"#"+indiceCurrent);
			}
			
			if(indiceCurrent == 0){
				rectDisplayLevel1.x = posXRightRect;
			}else if(indiceCurrent == 1){
				rectDisplayLevel2.x = posXRightRect;
			}else if(indiceCurrent == 2){
				rectDisplayLevel3.x = posXRightRect;
			}else{
				rectDisplayLevel0.x = posXRightRect;
			}
		}
		
		if(!isPC){
			if(displayPriceLvl2 || displayPriceLvl3){
				if(indiceCurrent !=0){
					btMoreCoins.display(true);
				}
			}
		}
		
		displayNbBanane.displayGUI();
		
		if(displayNoEnough){
			if(GUI.Button(new Rect(0,0, Screen.width,Screen.height),"","")){
				displayNoEnough = false;
			}
			if(textureNoEnoughBanane == null){
				float coeffResolut = m_ratio.getCoeff();
				textureNoEnoughBanane = TextureMgr.Instance.getTexture (prefixe+"/ImgGUI/Sign_PopUp_NoBz");
				
				rectNoEnoughBanane = new Rect(Screen.width*0.5f-textureNoEnoughBanane.width*coeffResolut*0.5f
					,Screen.height*0.5f-textureNoEnoughBanane.height*coeffResolut*0.5f
					,textureNoEnoughBanane.width*coeffResolut
					,textureNoEnoughBanane.height*coeffResolut);
			}
			GUI.DrawTexture(rectNoEnoughBanane,textureNoEnoughBanane);
			if(Event.current.type == EventType.Repaint) timeCurrentDisplayNoEnough+=Time.deltaTime;
			if(timeCurrentDisplayNoEnough>maxTimeDisplayNoEnough){
				displayNoEnough = false;
			}
		}

		// Facebook
		if(!DataPlayer.Instance.fbClicked()){

			if(indiceCurrent != 0 && _rectFB.y < Screen.height && Event.current.type == EventType.Repaint){
				_rectFB = new Rect(_rectFB.x,_rectFB.y+130f*Time.deltaTime,_rectFB.width,_rectFB.height);
			} else if(indiceCurrent == 0 && _rectFB.y > _posYDisplayFB && Event.current.type == EventType.Repaint){
				_rectFB = new Rect(_rectFB.x,_rectFB.y-130f*Time.deltaTime,_rectFB.width,_rectFB.height);
				if(_rectFB.y<_posYDisplayFB){
					_rectFB = new Rect(_rectFB.x,_posYDisplayFB,_rectFB.width,_rectFB.height);
				}
			}

			GUI.DrawTexture(_rectFB,_textureFB);
		}
    }
}
