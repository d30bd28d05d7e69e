/*
 * Central game-state component: it runs startup from the splash screen to the intro to the menu,
 * switches scenes while recording which level is active, and keeps the pause, sound and option
 * flags. Most changes are also sent as text commands to clients through MasterServer. Requests
 * made through PauseFromNetWork, loadLevelNextUpdate and restartCurrentLevelNextUpdate are only
 * flagged, and the next Update carries them out. Achievements unlocked in a level are queued per
 * level and drained one at a time.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateGame : MonoBehaviour 
{
	/// <summary>
	/// Update must see the counter exceed this value, so UIHolder is created on the seventh Update
	/// call.
	/// </summary>
	private const int maxCompteToCreateUI = 5;
	
	/// <summary>
	/// Holds the scene name last requested through loadLevel or endIntro; pauseIfInLevel tests it
	/// for "sceneLevel".
	/// </summary>
	private string currentState = string.Empty;
	
	private bool fxIsOn = true;
	private bool musicIsOn = true;
	
	private string m_nameLevel = string.Empty;	// name of the last level
	
	/// <summary>
	/// -1 means not in a level, 0 means a level scene whose name holds no 1, 2 or 3, and 1 to 3
	/// select the achievement queue.
	/// </summary>
	private int _currentLevel = -1;
	
	private bool pauseNextUpdate;
	private bool inPause;
	
	private MasterServer m_masterServer;
	private MasterClient m_masterClient;
	private bool m_loadLevelNextUpdate;
	private string levelToLoadNextUpdate;
	private bool m_resetLevelNextUpdate;
	
	private bool resetShow;
	
	private GameObject objectLoading;
	
	private bool levelIsEnded;
	
	private SoundMgr _soundMgr;
	
	private MenuIntro _menuIntro;
	
	private ControlDornezaPad _ctrlDornezaPad;
	
	// splash screen variables
	private Texture splashScreenGarvitia;
	private Texture splashScreenDorneza;
	
	private ScriptCamera _scriptCam;
	
	private bool isPC;
	
	/// <summary>
	/// First-in, first-out queues of achievement IDs, one per level, filled by
	/// addSuccessAchievment.
	/// </summary>
	private List<int> listAchievmentSuccessLvl1;
	private List<int> listAchievmentSuccessLvl2;
	private List<int> listAchievmentSuccessLvl3;
	
	private AchievmentMgr _achievmentMgr;
	
	private int _currentLevelDornezaPad;
	
	/// <summary>
	/// Set by setNbDornezaPad; it decides two-player mode on tablets and the banana credit at level
	/// end.
	/// </summary>
	private int _nbDornezaPad;
	
	// -- on Option Menu
	private bool isOnOptionMenu;
	
	// -- to avoid conflicts by creating NGUI objects on the same update
	private bool createUIObj;
	private int comptToCreateUI;
	
	private MenuSplashScreen _menuSplashScreen;
	
	void Start () 
	{
		Application.runInBackground = false;
		
		_achievmentMgr = AchievmentMgr.Instance;
		
		listAchievmentSuccessLvl1 = new List<int>();
		listAchievmentSuccessLvl2 = new List<int>();
		listAchievmentSuccessLvl3 = new List<int>();
		
		// -- make screne not go to sleep
		Screen.sleepTimeout = -1;
		
		objectLoading = GameObject.Find("GameObjectLoading");
		
		string qualityTexture = "HIGH";
		// Mobile gets LOW textures, a 60 fps target and isPC set to false. The Garvitia splash
		// loads only on PC, so on mobile MenuSplashScreen receives null for it.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			qualityTexture = "LOW";
			
			isPC = false;
			
			Application.targetFrameRate = 60;
		}
		else
		{
			// -- load splash screen texture
			splashScreenGarvitia = (Texture)Resources.Load(qualityTexture+"/ImgGUI/Splash_1_Garvitia") as Texture;
			
			isPC = true;
		}
		
		splashScreenDorneza = (Texture)Resources.Load(qualityTexture+"/ImgGUI/Splash_2_DornezaTeam") as Texture;
		
		_scriptCam = GameObject.Find("GameObjectTransformCamera/Main Camera").GetComponent<ScriptCamera>();
		
		_soundMgr = GameObject.Find("GameObjectTransformCamera/Main Camera").GetComponent<SoundMgr>();
		
		// -- get MasterServer
		m_masterServer = GameObject.Find("GameObjectServerPad").GetComponent<MasterServer>();
		
		// The splash component receives this instance so it can call splashScreenEnded when it
		// finishes.
		_menuSplashScreen = gameObject.AddComponent<MenuSplashScreen>();
		_menuSplashScreen.init(isPC, splashScreenGarvitia, splashScreenDorneza, _soundMgr, this);
		
	}
	
	/// <summary>
	/// MenuIntro must already be on this object. It is initialised before it is enabled, and the
	/// splash component is removed afterwards.
	/// </summary>
	public void splashScreenEnded()
	{
		_menuIntro = gameObject.GetComponent<MenuIntro>();
		_menuIntro.init(this);
		_menuIntro.enabled = true;
		
		Destroy(_menuSplashScreen);
	}
	
	/// <summary>
	/// Only levels 1 to 3 have queues, so levels 0 and -1 always return false.
	/// </summary>
	public bool hasAchievmentToDisplay()
	{
		if(_currentLevel == 1)
		{
			if(listAchievmentSuccessLvl1.Count > 0)
			{
				return true;
			}
		}
		else if(_currentLevel == 2)
		{
			if(listAchievmentSuccessLvl2.Count > 0)
			{
				return true;
			}
		}
		else if(_currentLevel == 3)
		{
			if(listAchievmentSuccessLvl3.Count > 0)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Removes and resolves the oldest queued ID for the current level: a queue of [4, 7] returns
	/// achievement 4 and leaves [7]. Returns null when the queue is empty or the level is outside 1
	/// to 3.
	/// </summary>
	public Achievment getAndRemoveAchievmentLevel()
	{
		Achievment tAchievment = null;
		
		if(_currentLevel == 1)
		{
			if(listAchievmentSuccessLvl1.Count > 0)
			{
				int id = listAchievmentSuccessLvl1[0];
				listAchievmentSuccessLvl1.RemoveAt(0);
				
				tAchievment = _achievmentMgr.getLstAchievmentLvl1().getAchievmentByID(id);
			}
		}
		else if(_currentLevel == 2)
		{
			if(listAchievmentSuccessLvl2.Count > 0)
			{
				int id = listAchievmentSuccessLvl2[0];
				listAchievmentSuccessLvl2.RemoveAt(0);
				
				tAchievment = _achievmentMgr.getLstAchievmentLvl2().getAchievmentByID(id);
				
			}
		}
		else if(_currentLevel == 3)
		{
			if(listAchievmentSuccessLvl3.Count > 0)
			{
				int id = listAchievmentSuccessLvl3[0];
				listAchievmentSuccessLvl3.RemoveAt(0);
				
				tAchievment = _achievmentMgr.getLstAchievmentLvl3().getAchievmentByID(id);
			}
		}
		
		return tAchievment;
	}
	
	/// <summary>
	/// Levels other than 1 to 3 are ignored, and a duplicate ID is queued again.
	/// </summary>
	public void addSuccessAchievment(int idAchievment, int nLevel)
	{
		if(nLevel == 1)
		{
			listAchievmentSuccessLvl1.Add(idAchievment);
		}
		else if(nLevel == 2)
		{
			listAchievmentSuccessLvl2.Add(idAchievment);
		}
		else if(nLevel == 3)
		{
			listAchievmentSuccessLvl3.Add(idAchievment);
		}
	}
	
	public void endIntro()
	{
		Destroy(gameObject.GetComponent<MenuIntro>());
		currentState = "sceneMenu";
		Application.LoadLevel("sceneMenu");
	}
	
	/// <summary>
	/// Resets the per-level flags and stops the music, then either starts the loading menu for
	/// level scenes or loads other scenes directly. In both cases the scene name is broadcast to
	/// clients.
	/// </summary>
	public void loadLevel(string level)
	{
		if(resetShow)
		{
			setResetShow(false);
		}
		
		m_resetLevelNextUpdate = false;
		
		levelIsEnded = false;
		
		inPause = false;
		
		
		// Captured before it is overwritten, so the level-menu GUI can be stopped when arriving
		// from that menu.
		string lastState = currentState;
		currentState = level;
		
		// -- on Option Menu
		isOnOptionMenu = currentState == "sceneOption";
		
		// -- stop musics
		_soundMgr.StopMusic();
		
		_scriptCam.stopDisplayJukyFront();
		
		MenuLoadingLevel loading = objectLoading.GetComponent<MenuLoadingLevel>();
		loading.enabled = false;
		
		if(level.IndexOf("sceneLevel", System.StringComparison.CurrentCultureIgnoreCase) != -1)
		{
			gameObject.GetComponent<TestGame>().resetAllZone();
			
			if(lastState == "sceneMenuLevel")
			{
				GameObject.Find("GameObjectMenuLevel").GetComponent<MenuLevel>().stopDisplayGUI();
			}
			
			// Digits are tested in the order 1, 2, 3, so "sceneLevel2" gives 2, but a name
			// containing both 1 and 3 gives 1.
			if(level.IndexOf("1", System.StringComparison.CurrentCultureIgnoreCase) != -1)
			{
				_currentLevel = 1;
			} else if(level.IndexOf("2", System.StringComparison.CurrentCultureIgnoreCase) != -1) {
				_currentLevel = 2;
			} else if(level.IndexOf("3", System.StringComparison.CurrentCultureIgnoreCase) != -1) 
			{
				_currentLevel = 3;
			} else {
				_currentLevel = 0;
			}
			
			loading.enabled = true;
			
			loading.loadLevel();
		}
		else
		{
			// Leaving a level hides its buttons and texts and updates achievements before the
			// level number is cleared.
			if(_currentLevel != -1)
			{
				UIButtonMgr.Instance.hideAllButton();
				
				UITextMgr.Instance.hideAllButton();
				
				DataPlayer.Instance.majAchievment();
			}
			
			_currentLevel = -1;
			Application.LoadLevel(level);
		}
		
		m_masterServer.sendDataToAllClient(level);
	}
	
	/// <summary>
	/// Keeps _currentLevel, goes to the loading scene and restarts the loading menu. The restart
	/// flag is cleared first so that Update does not repeat the restart every frame.
	/// </summary>
	public void restartCurrentLevel()
	{
		inPause = false;
		
		if(resetShow)
		{
			setResetShow(false);
		}
		
		m_resetLevelNextUpdate = false;
		
		//reset all zone
		gameObject.GetComponent<TestGame>().resetAllZone();
		 
		_scriptCam.stopDisplayJukyFront();
		
		Application.LoadLevel("sceneLoadingMenu");
		
		// -- launch Loading Menu
		MenuLoadingLevel loading = objectLoading.GetComponent<MenuLoadingLevel>();
		loading.enabled = true;
		loading.loadLevel();
	}
	
	public string getCurrentState()
	{
		return currentState;
	}
	
	public int getCurrentLevel()
	{
		return _currentLevel;
	}
		
	public void setCurrentLevelDornezaPad(int lvl)
	{
		_currentLevelDornezaPad = lvl;
	}
	
	public int getCurrentLevelDornezaPad()
	{
		return _currentLevelDornezaPad;
	}
	
	/// <summary>
	/// Sends the fx state and then the music state, using the same commands that setFx and setMusic
	/// send.
	/// </summary>
	public void sendInfoOptionToClient()
	{
		if(fxIsOn)
		{
			m_masterServer.sendDataToAllClient("fxON");
		}
		else
		{
			m_masterServer.sendDataToAllClient("fxOFF");
		}
		
		if(musicIsOn)
		{
			m_masterServer.sendDataToAllClient("musicON");
		}
		else
		{
			m_masterServer.sendDataToAllClient("musicOFF");
		}
	}
	
	/// <summary>
	/// In pad games the pad's banana count is parsed from text, so a non-numeric value throws. On
	/// PC, results are built only when client 0 exists.
	/// </summary>
	public void LevelIsEnded()
	{
		levelIsEnded = true;
		
		// -- DornezaPad
		if(_ctrlDornezaPad != null && _nbDornezaPad > 0)
		{
			DataPlayer.Instance.incrBanane(int.Parse(_ctrlDornezaPad.getNbBanane()));
		}
		else if(isPC)
		{
			InfoClient infoPlayer1 = m_masterServer.getInfoClientByInd(0);
			InfoClient infoPlayer2 = m_masterServer.getInfoClientByInd(1);
			
			if(infoPlayer1 != null)
			{
				ScorePlayer1 scorePlayer1 = ScorePlayer1.InstanceP1;
				
				int _scoreToSend = scorePlayer1.getScore();
				int _xpToSend = scorePlayer1.getXPLevel();
				int _bonusToSend = scorePlayer1.getBonus();
				
				int _distance = scorePlayer1.getDistance();
				
				// With two clients, XP is zeroed and the score is both banana counts, plus ten per
				// unit of distance, plus both bonuses. For example, 30+20 bananas, a distance of
				// 100 and bonuses of 5+15 give 1070.
				if(infoPlayer1 != null && infoPlayer2 != null)
				{
					ScorePlayer1 scorePlayer2 = ScorePlayer1.InstanceP2;
					
					// -- compute new score, ...
					_xpToSend = 0;
					_bonusToSend = scorePlayer1.getBonus() + scorePlayer2.getBonus();
					
					_scoreToSend = scorePlayer1.getNbBanane() + scorePlayer2.getNbBanane() +
							(_distance * 10) + (scorePlayer1.getBonus() + scorePlayer2.getBonus());
					
					
					// -- store the combined score
					ScorePlayer1 scoreTot = ScorePlayer1.InstancePMulti;
					
					scoreTot.setScoreAbsolu(_scoreToSend);
					scoreTot.setBonusAbsolu(_bonusToSend);
					
					scoreTot.setNbBananeAbsolu( (scorePlayer1.getNbBanane() + scorePlayer2.getNbBanane()) );
					
					scoreTot.setDistanceAbsolu(scorePlayer1.getDistance());
					
					scoreTot.setXPAbsolu(0);
				}
				
				// -- finaly : send info to clients
				for(int i = 0; i < 2; i++)
				{
					InfoClient info = m_masterServer.getInfoClientByInd(i);
					if(info != null)
					{
						m_masterServer.sendDataToClient(info.m_client, "levelEnded;"+_distance+";"+_bonusToSend+";"+_scoreToSend+";"+_xpToSend+";"+
							ChoixPlayer.PLAYER_LAST_IN_LIFE+""+ChoixPlayer.PERSO_LAST_IN_LIFE+";"
						);
					}
				}
				
			}
			
		}
	}
	
	public bool getLevelIsEnded()
	{
		return levelIsEnded;
	}
	
	public void setLevelIsEnded(bool c)
	{
		levelIsEnded = c;
	}
	
	/// <summary>
	/// Only scenes whose name contains "sceneLevel", ignoring case, can be paused this way.
	/// </summary>
	public void pauseIfInLevel()
	{	
		if(currentState.IndexOf("sceneLevel", System.StringComparison.CurrentCultureIgnoreCase) != -1)
		{
			Pause();
		}
	}
	
	/// <summary>
	/// Each frame runs, in order: the deferred pause, the deferred restart, the Escape key, the
	/// deferred load, the option-menu music, then the delayed UI holder creation.
	/// </summary>
	void Update()
	{
		if(pauseNextUpdate)
		{
			Pause();
			pauseNextUpdate = false;
		}
		
		if(m_resetLevelNextUpdate)
		{
			restartCurrentLevel();
		}
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			//can OnPause only in LevelGame
			//(is check by StateGame)
			pauseIfInLevel();
		}
		
		if(m_loadLevelNextUpdate)
		{
			loadLevel(levelToLoadNextUpdate);
			m_loadLevelNextUpdate = false;
		}
		
		// -- on Option Menu
		if(isOnOptionMenu)
		{
			// Applied again every frame while in the option menu, so a music toggle there takes
			// effect on the next frame.
			if(musicIsOn)
			{
				_soundMgr.PlayMusicMenu();
			}
			else
			{
				_soundMgr.StopMusicMenu();
			}
		}
		
		// -- create UI object (to avoid conflicts)
		if(!createUIObj)
		{
			if(comptToCreateUI > maxCompteToCreateUI)
			{
				// The lookup by name avoids creating a second holder; the name is set because
				// Instantiate appends "(Clone)".
				if(GameObject.Find("UIHolder") == null)
				{
					GameObject tGameObj = Instantiate(Resources.Load("UIHolder")) as GameObject;
					tGameObj.name = "UIHolder";
				}
				
				createUIObj = true;
			}
			
			comptToCreateUI++;
		}
	}
	
	/// <summary>
	/// Toggles rather than sets, and sends the same OnPauseGame message either way, so receivers
	/// must read getInPause to know the direction. FindObjectsOfType reaches only active objects.
	/// </summary>
	public void Pause()
	{
		inPause = !inPause;
		
		//SendMessage on all GameObject
		Object[] allGameObject = FindObjectsOfType(typeof(GameObject));
		foreach(GameObject obj in allGameObject)
		{
			obj.SendMessage("OnPauseGame", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Can only enter pause: it does nothing when the game is already paused or outside a level,
	/// and it never resumes.
	/// </summary>
	public void OnApplicationPause()
	{
		if(inPause || _currentLevel == -1) 
		{
			return;
		}
		
		inPause = !inPause;
		
		Object[] allGameObject = FindObjectsOfType(typeof(GameObject));
		foreach(GameObject obj in allGameObject)
		{
			obj.SendMessage("OnPauseGame", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public bool getInPause()
	{
		return inPause;
	}
	
	/// <summary>
	/// Deferred to the next Update, which then calls Pause.
	/// </summary>
	public void PauseFromNetWork()
	{
		pauseNextUpdate = true;	
	}
	
	public void loadLevelNextUpdate(string level)
	{
		m_loadLevelNextUpdate = true;
		levelToLoadNextUpdate = level;
		
	}
	
	/// <summary>
	/// Clients get "Restart" at once; the local restart runs on the next Update.
	/// </summary>
	public void restartCurrentLevelNextUpdate()
	{
		m_resetLevelNextUpdate = true;
		
		m_masterServer.sendDataToAllClient("Restart");
	}
	
	/*	---------------------	*/
	/*	---	Preference	---	*/
	/*	---------------------	*/
	
	/*	---	Fx	---	*/
	public bool getFx()
	{
		return fxIsOn;
	}
	
	/*	---	Music	---	*/
	public bool getMusic()
	{
		return musicIsOn;
	}
	
	public void setFx(bool f)
	{
		fxIsOn = f;
		if(fxIsOn)
		{
			m_masterServer.sendDataToAllClient("fxON");
		}
		else
		{
			m_masterServer.sendDataToAllClient("fxOFF");
		}
	}
	
	public SoundMgr getSoundMgr()
	{
		return _soundMgr;
	}
	
	/// <summary>
	/// Turning music on only informs clients. Update restarts the menu music only while in the
	/// option menu.
	/// </summary>
	public void setMusic(bool m)
	{
		musicIsOn = m;
		if(musicIsOn)
		{
			m_masterServer.sendDataToAllClient("musicON");
		}
		else
		{
			_soundMgr.StopMusic();
			_soundMgr.StopMusicMenu();
			
			m_masterServer.sendDataToAllClient("musicOFF");
		}
	}
	
	public void invertFX()
	{
		setFx(!fxIsOn);
	}
	
	public void invertMusic()
	{
		setMusic(!musicIsOn);
	}
	
	
	/*	---	Show Reset	---	*/
	
	public bool resetIsShowed()
	{
		return resetShow;
	}
	
	public void setResetShow(bool r)
	{
		resetShow = r;
		if(resetShow)
		{
			m_masterServer.sendDataToAllClient("resetShowON");
		}
		else
		{
			m_masterServer.sendDataToAllClient("resetShowOFF");
		}
	}
	
	public void setLastLevel(string nameLevel)
	{
		m_nameLevel = nameLevel;
	}
	
	public string getLastLevel()
	{
		return m_nameLevel;
	}
	
	/// <summary>
	/// PC asks MasterServer. Tablets rely on the count set by setNbDornezaPad.
	/// </summary>
	public bool has2Player()
	{
		if(isPC)
		{
			return m_masterServer.has2Joueur();
		}
		
		// -- on tablette
		return (_nbDornezaPad == 2);
	}
	
	/// <summary>
	/// m_masterClient must be set through setMasterClient first. A count of 1 marks this client as
	/// player one, and any other count clears that mark.
	/// </summary>
	public void setNbDornezaPad(int nDornezaPad)
	{
		_nbDornezaPad = nDornezaPad;
		
		if(_nbDornezaPad == 1)
		{
			m_masterClient._isJ1 = true;
		}
		else
		{
			m_masterClient._isJ1 = false;
		}
	}
	
	public MasterServer getMasterServer()
	{
		return m_masterServer;
	}
	
	public MasterClient getMasterClient()
	{
		return m_masterClient;
	}
	
	/*
	 * Set By MasterClient on Start to obtain reference on StateClient
	 * */
	public void setMasterClient(MasterClient client)
	{
		m_masterClient = client;
	}
	
	public void setControlDornezaPad(ControlDornezaPad ctrl)
	{
		_ctrlDornezaPad = ctrl;
	}
	
	public ControlDornezaPad getControlDornezaPad()
	{
		return _ctrlDornezaPad;
	}
}
