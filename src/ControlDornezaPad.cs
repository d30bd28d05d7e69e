/*
 * Runs the controller screen. Each frame, Update turns device tilt and screen touches into a text
 * message and sends it over UDP through MasterClient. OnGUI draws the pad background, then the
 * _nbBananeSZ count, the pause menu or the end-of-level menu, chosen from the shared StateGame.
 * Start loads every texture, finds the client and registers this component with StateGame, so it
 * must run before OnGUI and Update read those fields. Update also swaps _currentBG among four
 * backgrounds to show which sides are held, and OnGUI draws whichever one is current. Pause, menu
 * and restart requests go over TCP through sendDataToServer.
 */
using UnityEngine;
using System;
using System.Globalization;


public class ControlDornezaPad : MonoBehaviour {
	
	private Texture fondNoire;
	
	private MasterClient client;
	
	/// <summary>
	/// Button centres as fractions of screen width and height; Start turns them into pixel
	/// rectangles centred on these points.
	/// </summary>
	private Vector2 positionResume = new Vector2(0.5f,0.859375f);
	private Vector2 positionRestart = new Vector2(0.5f,0.515625f);
	private Vector2 positionMenu = new Vector2(0.5f,0.3125f);
			   
	private Texture m_textureMenuBG;
	private Texture m_textureMenuBGA;
	private Texture m_textureMenuBGB;
	private Texture m_textureMenuBGAB;
	private Rect rectDisplayBG;
	
	private Texture fondPadEndAndPause;
	
	/// <summary>
	/// fingerId of the touch currently holding jump, or -1 when none; it lets only one finger start
	/// a jump and ties that finger's release to _endJump.
	/// </summary>
	private int idTouchJump = -1;
	
	private Texture m_textureResume;
	private Texture m_textureRestart;
	private Texture m_textureMenu;
	
	private Rect rectDisplayPause;
	private Rect rectDisplayRestart;
	private Rect rectDisplayResume;
	private Rect rectDisplayMenu;
	
	private StateGame _stateGame;
	
	private string prefixe;
	
	private GameObject objDead;
	
	private string _nbBananeSZ = "0";
	
	private MasterClient m_masterClient;
	
	private Ratio m_ratio;
	
	private MenuEndLevel _menuEndLevel;
	
	private Texture m_textureFeuille;
	
	private Texture m_textureImgPauseSign;
	private Rect rectDisplaySignPause;
	
	/// <summary>
	/// One of the four pad backgrounds: m_textureMenuBG when nothing is held, A after a left-half
	/// touch, B while the jump finger is down, AB for both.
	/// </summary>
	private Texture _currentBG;

	private GUIStyle m_styleDisplayBananaz;

	// Use this for initialization
	void Start () 
	{
		m_ratio = Ratio.Instance;


		client = GameObject.Find("GameObjectClientPad").GetComponent<MasterClient>();
		// on supprime la musique
		GameObject.Find("GameObjectTransformCamera/Main Camera").GetComponent<SoundMgr>().StopMusicMenu();
		
		// HIGH textures by default; Android and iPhone builds load the LOW set instead, and every
		// Resources path below is built from this prefix.
		prefixe = "HIGH";
		m_masterClient = GameObject.Find("GameObjectClientPad").GetComponent<MasterClient>();
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			prefixe = "LOW";
			
		}

		
		
		m_textureFeuille = Resources.Load(prefixe+"/ImgGUI/Background_Leaves") as Texture;
			
		m_textureResume = Resources.Load(prefixe+"/ImgGUI/Boutton_Resume") as Texture;
		m_textureMenu = Resources.Load(prefixe+"/ImgGUI/Boutton_Menu") as Texture;
		m_textureRestart = Resources.Load(prefixe+"/ImgGUI/Boutton_Restart") as Texture;
		
		m_textureMenuBG = Resources.Load(prefixe+"/ImgGUI/Background_DornezaPad") as Texture;
		m_textureMenuBGA = Resources.Load(prefixe+"/ImgGUI/Background_DornezaPad_A") as Texture;
		m_textureMenuBGB = Resources.Load(prefixe+"/ImgGUI/Background_DornezaPad_B") as Texture;
		m_textureMenuBGAB = Resources.Load(prefixe+"/ImgGUI/Background_DornezaPad_AB") as Texture;
		
		
		_stateGame = RefStateGame.Instance.getRefStateGame();
		_stateGame.setControlDornezaPad(this);
		
		
		// Rectangle in GUI coordinates (origin top-left) that Update tests touches against; it
		// spans 0.1875 of the width, centred horizontally.
		rectDisplayPause = new Rect(Screen.width/2 - Screen.width*0.09375f, Screen.height*0.78125f,Screen.width*0.1875f, Screen.height*0.1875f); 
		
		// Each button rect is its texture size scaled by getCoeff and centred on its position: for
		// an 800-pixel-wide screen, a 200-pixel texture and a coefficient of 1, x = 400 - 100 =
		// 300 and width = 200.
		rectDisplayResume = new Rect(Screen.width*positionResume.x - m_textureResume.width*m_ratio.getCoeff()/2,Screen.height*positionResume.y -m_textureResume.height*m_ratio.getCoeff()/2,m_textureResume.width*m_ratio.getCoeff(),m_textureResume.height*m_ratio.getCoeff());
		rectDisplayMenu = new Rect(Screen.width*positionMenu.x - m_textureMenu.width*m_ratio.getCoeff()/2,Screen.height*positionMenu.y -m_textureMenu.height*m_ratio.getCoeff()/2   ,m_textureMenu.width*m_ratio.getCoeff(),m_textureMenu.height*m_ratio.getCoeff());
		rectDisplayRestart = new Rect(Screen.width*positionRestart.x - m_textureRestart.width*m_ratio.getCoeff()/2,Screen.height*positionRestart.y -m_textureRestart.height*m_ratio.getCoeff()/2,m_textureRestart.width*m_ratio.getCoeff(),m_textureRestart.height*m_ratio.getCoeff());
		
		m_textureImgPauseSign = Resources.Load(prefixe+"/ImgGUI/Sign_Pause") as Texture;
		
		fondPadEndAndPause = Resources.Load(prefixe+"/ImgGUI/Background_Menu_Landscape") as Texture;
		fondNoire = Resources.Load("LOW/Textures/rect") as Texture;
		
		
		rectDisplaySignPause = new Rect(Screen.width*0.5f - m_textureImgPauseSign.width*m_ratio.getCoeff()/2
			,Screen.height*0.1171875f -m_textureImgPauseSign.height*m_ratio.getCoeff()/2,m_textureImgPauseSign.width*m_ratio.getCoeff(),m_textureImgPauseSign.height*m_ratio.getCoeff());
		
		
		
		m_styleDisplayBananaz = new GUIStyle();
		// Coefficients above 0.7 get the larger font.
		if(m_ratio.getCoeff() > 0.7f)
		{
			m_styleDisplayBananaz.font = Resources.Load("Font/Harabara140") as Font;
		}
		else
		{
			m_styleDisplayBananaz.font = Resources.Load("Font/Harabara110") as Font;
		}
		m_styleDisplayBananaz.normal.textColor = Color.white;
		m_styleDisplayBananaz.alignment = TextAnchor.UpperCenter;
		
		
		// The background is drawn at the getDecale offset and scaled by getCoeff; the end and
		// pause overlays reuse this same rect.
		rectDisplayBG = new Rect(m_ratio.getDecale().x, m_ratio.getDecale().y ,m_textureMenuBG.width*m_ratio.getCoeff(),m_textureMenuBG.height*m_ratio.getCoeff());
		
		_currentBG = m_textureMenuBG;
		

		rectDisplayFeuille = new Rect(0, 0, Screen.width,m_textureFeuille.height*Ratio.Instance.getCoeff());

	}

	private Rect rectDisplayFeuille;
	
	private void OnGUI()
	{
		// True for input events (anything but Repaint and Layout): drawing happens only when it is
		// false and buttons are tested only when it is true, so each event does one job.
		bool isNoRepaintOrIgnore = Event.current.type != EventType.Repaint && Event.current.type != EventType.Layout;
		if(!isNoRepaintOrIgnore)
		{
			GUI.color = new Color(0,0,0);
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fondNoire);
			GUI.color = new Color(1,1,1);
			
			GUI.DrawTexture(rectDisplayBG, _currentBG);
			
				
		}
		
		// Once the level has ended, the end menu takes over the whole GUI; it is created on first
		// use, and the method returns before the pause or count code runs.
		if(_stateGame.getLevelIsEnded())
		{
			if(_menuEndLevel == null)
				_menuEndLevel = new MenuEndLevel();
			if(!isNoRepaintOrIgnore)
				GUI.DrawTexture(rectDisplayBG, fondPadEndAndPause);
			_menuEndLevel.displayGUI();
			return;
		}
		
		if(! _stateGame.getInPause())
		{
			// While playing, Escape sends the same Pause request as the on-screen pause area.
			if(Input.GetKeyDown (KeyCode.Escape))
				client.sendDataToServer("Pause");
			
			if(!isNoRepaintOrIgnore)
			{
				// The count is centred horizontally by the UpperCenter style and vertically on
				// 0.21875 of the screen height, using its measured text height.
				Vector2 sizeText =  m_styleDisplayBananaz.CalcSize(new GUIContent(_nbBananeSZ));
				GUI.Label(new Rect(0,Screen.height*0.21875f-sizeText.y*0.5f,Screen.width,sizeText.y),_nbBananeSZ,m_styleDisplayBananaz);
					
			}
		}
		else
		{
		
			if(!isNoRepaintOrIgnore)
			{
				
				GUI.DrawTexture(rectDisplayBG, fondPadEndAndPause);
				GUI.DrawTexture(rectDisplayFeuille, m_textureFeuille);
			}
			// Buttons use an empty style so they are invisible hit areas; their textures are drawn
			// separately on repaint.
			if(isNoRepaintOrIgnore && GUI.Button(rectDisplayResume,string.Empty,string.Empty))
			{
				client.sendDataToServer("Pause");
			}
			
			if(isNoRepaintOrIgnore && GUI.Button(rectDisplayMenu, string.Empty, string.Empty))
			{	
				//donc le menuu
				client.sendDataToServer("sceneMenu");
			}
			
			if(isNoRepaintOrIgnore && GUI.Button(rectDisplayRestart, string.Empty, string.Empty))
			{
				// Restart asks the server to reset the level, then updates the local StateGame
				// through setResetShow(false) and Pause.
				m_masterClient.sendDataToServer("ResetGame");
				_stateGame.setResetShow(false);
				_stateGame.Pause();
			}
			
			if(!isNoRepaintOrIgnore)
			{
				
				GUI.DrawTexture(rectDisplayRestart,m_textureRestart);
				GUI.DrawTexture(rectDisplayMenu,m_textureMenu);
				GUI.DrawTexture(rectDisplayResume,m_textureResume);
				
				
				GUI.DrawTexture(rectDisplaySignPause,m_textureImgPauseSign);
				
			}
		
		
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// No input is sent once the level has ended.
		if(_stateGame.getLevelIsEnded()) return; // on arrete
 

		// Tilt is scaled by the user sensitivity and by 1.5: an x of 0.2 with sensitivity 2 gives
		// 0.6, sent as accel_0.6.
		float valueAccelX = Input.acceleration.x*AccelSensibility.getInstance().getValueAccel()*1.5f;
		
		// InvariantCulture keeps a dot as the decimal separator, matching the InvariantCulture
		// parse in InterfaceUseMsgControl.
		string msg = "accel_"+valueAccelX.ToString(CultureInfo.InvariantCulture);
		
		int nTouch = Input.touchCount;
		for(int i=0;i<nTouch;i++)
		{
			Touch t = Input.touches[i];
			if(t.phase == TouchPhase.Began)
			{
				
				// Touch y has its origin at the bottom and GUI rects at the top, so y is flipped
				// before the test; a touch that starts on the pause area adds neither jump nor
				// attack.
				if(rectDisplayPause.Contains(new Vector2(t.position.x, Screen.height-t.position.y)))
					continue;
					
				
			
				// The right half jumps and the left half attacks. A second right-side finger is
				// ignored while one already holds jump, so _jump appears once per press; every
				// left-side touch adds _attack.
				if(t.position.x > Screen.width*0.5)
				{
					if(idTouchJump == -1)
					{
						idTouchJump = t.fingerId;
						msg+="_jump";
						
						if(_currentBG == m_textureMenuBG)
							_currentBG = m_textureMenuBGB;
						else 
							_currentBG = m_textureMenuBGAB;
					
					}
				}
				else
				{
					msg+="_attack";
					if(_currentBG == m_textureMenuBG)
							_currentBG = m_textureMenuBGA;
						else 
							_currentBG = m_textureMenuBGAB;
				}
			
			}
			else if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
			{
				
				
				// Only the finger that started the jump ends it; releasing any other finger clears
				// the attack part of the background.
				if(t.fingerId == idTouchJump)
				{
					idTouchJump = -1;
					msg+="_endJump";
					
					if(_currentBG == m_textureMenuBGAB)
							_currentBG = m_textureMenuBGA;
						else 
							_currentBG = m_textureMenuBG;
					
				}
				else 
				{
					if(_currentBG == m_textureMenuBGAB)
							_currentBG = m_textureMenuBGB;
						else 
							_currentBG = m_textureMenuBG;
				}
				// Pause fires on release inside the pause area, and only when this is the sole
				// touch and the game is not already paused.
				if(nTouch == 1)
				{
					if(rectDisplayPause.Contains(new Vector2(t.position.x,Screen.height-t.position.y)) && !_stateGame.getInPause())
					{
						client.sendDataToServer("Pause");
					}
				}
			}
		
		}
	
		// The message always ends in an underscore and is sent every frame, even with no touches,
		// e.g. accel_0.6_jump_; the receiver reads the number up to the first underscore.
		msg+="_";
		client.sendDataToServerUDP(msg); 
	}
	
	
	/// <summary>
	/// Stores the count as text for display and passes it as an integer to the single-player or the
	/// multiplayer score; int.Parse throws if the text is not a whole number.
	/// </summary>
	public void setNbBanane(string nbBananeSZ)
	{
		_nbBananeSZ = nbBananeSZ;
		if(! _stateGame.has2Player())
		{
			ScorePlayer1.InstanceP1.setNbBananeAbsolu(int.Parse(_nbBananeSZ));
		}
		else
		{
			
			ScorePlayer1.InstancePMulti.setNbBananeAbsolu(int.Parse(_nbBananeSZ));
		}
	}
	
	public string getNbBanane()
	{
		return _nbBananeSZ;
	}
	
	
}
