/*
 * Builds and draws the end-of-level results screen: the constructor reads the finished run's
 * score, stores it as the level's best score and distance, loads textures and fonts, turns layout
 * fractions into pixel rectangles, creates the buttons and reports the best score to the online
 * leaderboard. displayGUI must then be called from a GUI pass each frame; it draws the background,
 * sign, character picture and score labels, and handles the buttons. The buttons restart the level
 * (locally or by sending "ResetGame" through the client), switch scenes, or open the leaderboard
 * after a login. All sizes are scaled by the Ratio coefficient, so they follow the screen size.
 */
using UnityEngine;
using System.Collections;

public class MenuEndLevel
{
	//**** Variables ****//
		//Position
		private Vector2 m_positionBtPlay = new Vector2 (1600/1920f,928/1024f);
		private Vector2 m_positionBtStore = new Vector2 (1600/1920f,520/1024f);
		private Vector2 m_positionBtMenu = new Vector2 (1700/1920f,680/1024f);
		/// <summary>
		/// The sign's center sits at half the screen width and a quarter of its height.
		/// </summary>
		private Vector2 m_positionCadre = new Vector2 (0.5f, 0.25f);

		//Til Texture
		private Texture m_texturePlay;
	private Texture m_textureMenu;
	private Texture m_textureStore;
	private Texture m_cadre;

	private Rect rectDisplayPlay;
	private Rect rectDisplayMenu;
	private Rect rectDisplayStore;
	private Rect rectDisplayCadre;

	private Texture m_textureMenuBG;
	private Rect     rectDisplayBG;

	/// <summary>
	/// Picks between the server-side and client-side paths for the character picture, the font
	/// size, the play button and the pad button. The constructor sets it to false.
	/// </summary>
	private bool isPC = true;
	private Texture imagePersoGameOver;
	private Rect rectPersoGameOver;

	private Ratio m_ratio;
	//Manage all scene
	private StateGame _stateGame;
	private MasterClient m_masterClient;
	private MasterServer m_masterServer;

	private const int GREE_APP_ID = 0;

	//Gestion text
		
		private Vector2 positionTexte2 = new Vector2 (320f, 0.47f);
		private Vector2 positionTexte4 = new Vector2 (320f, 0.57f);
		private Vector2 positionTexte6 = new Vector2 (320f, 0.43f);
		private Vector2 positionTexte8 = new Vector2 (320f, 0.68f);
		private Vector2 positionTexte10 = new Vector2 (0f, 0.27f);
		private Vector2 positionTexte12 = new Vector2 (320f, 0.3f);

		private Vector2 sizeText2;
		private Vector2 sizeText4;
		private Vector2 sizeText6;
		private Vector2 sizeText8;
		private Vector2 sizeText10;
		private Vector2 sizeText12;

		/// <summary>
		/// Texte2, Texte4 and Texte8 are label prefixes that get their values appended. The numeric
		/// defaults of Texte6, Texte10 and Texte12 are replaced by the constructor; Texte12 is
		/// replaced only when the level is 1, 2 or 3.
		/// </summary>
		private string Texte2 = "Distance:";
		private string Texte4 = "Bananaz:";
		private string Texte6 = "132456";
		private string Texte8 = "Bonus:";
		private string Texte10 = "123456";
		private string Texte12 = "123456";
		
		private GUIStyle m_styleLabelBack;
		private GUIStyle m_styleLabelFrontWhite;
		private Rect rectTexte2;
		private Rect rectTexte4;
		private Rect rectTexte6;
		private Rect rectTexte8;
		private Rect rectTexte10;
		private Rect rectTexte12;
		//Gestion score
		private DataPlayer m_dataPlayer;

		//Banana
		private DisplayNbBanane _displayNbBanane;

		private GUIButton _buttonPlay;
		private GUIButton _buttonMenu;
		private GUIButton _buttonStore;
		private Texture useDornezaPad;
		private Rect _rectDornezaPad;
		private GUIButton _buttonPad;
		private Rect rectTextureLeaderboard;
		private Texture m_textureLeaderboard;
		private GUIButton m_buttonLeaderboard;
		
		/// <summary>
		/// Read once in the constructor. It selects the score source, the two-player best-score
		/// slots, the sign texture, and whether the store button exists at all.
		/// </summary>
		private bool has2Player = false;

	#region Twitter Score
		private Texture _textureTwitter;

	#endregion

	//**** CONSTRUCTOR ****//
	public MenuEndLevel ()
	{
		_displayNbBanane = DisplayNbBanane.Instance;
		_stateGame 			= RefStateGame.Instance.getRefStateGame ();
		m_ratio = Ratio.Instance;

		m_dataPlayer = DataPlayer.Instance;
		has2Player = _stateGame.has2Player ();

		TextureMgr textureMgr = TextureMgr.Instance;

		// The final value "LOW" prefixes every texture path loaded below.
		string resQuality = "HIGH";
		resQuality = "LOW";
		isPC = false;
		m_masterClient = GameObject.Find ("GameObjectClientPad").GetComponent<MasterClient> ();

		#region Twitter Score
			_textureTwitter = textureMgr.getTexture(resQuality+"/ImgGUI/Boutton_Twitter");
		#endregion

		// Two-player games read the shared multiplayer score object, and single-player games read
		// player one's.
		ScorePlayer1 scorePlayer;
		if (has2Player) {
			scorePlayer = ScorePlayer1.InstancePMulti;
		} else {
			scorePlayer = ScorePlayer1.InstanceP1;
		}

		Texte2 += scorePlayer.getDistance ().ToString ();
		Texte4 += scorePlayer.getNbBanane ().ToString ();
		Texte8 += scorePlayer.getBonus ().ToString ();
		Texte10 = scorePlayer.getScore ().ToString ();
		// The XP level is shown only in single player. In two-player mode the label is empty, so
		// its measured size is near zero.
		if (!has2Player) {
			Texte6 = scorePlayer.getXPLevel ().ToString ();
		} else {
			Texte6 = string.Empty;
		}
		
		// A value of -1 means the run was not a regular level, so the level number comes from the
		// pad mode's state instead.
		int level = _stateGame.getCurrentLevel ();
		if (level == -1) {
			level = _stateGame.getCurrentLevelDornezaPad ();
		}
		
		// The run's score is passed to the best-score setter first, and the getter is read
		// afterwards. Texte12 therefore shows the stored best after this run has been offered, and
		// it equals Texte10 when this run holds the best.
		if (level == 1) {
			if (!has2Player) m_dataPlayer.setBestScoreLvl1 (scorePlayer.getScore ());
			else  m_dataPlayer.setBestScore2PLvl1 (scorePlayer.getScore ());
			
			if (!has2Player) {
				Texte12 = m_dataPlayer.getBestScoreLvl1 ().ToString ();
				m_dataPlayer.setBestDistanceLvl1 (scorePlayer.getDistance ());
			} else {
				Texte12 = m_dataPlayer.getBestScore2PLvl1 ().ToString ();
				m_dataPlayer.setBestDistance2PLvl1 (scorePlayer.getDistance ());
			}
		} else if (level == 2) {
			if (!has2Player) m_dataPlayer.setBestScoreLvl2 (scorePlayer.getScore ());
			else m_dataPlayer.setBestScore2PLvl2 (scorePlayer.getScore ());
			
			if (!has2Player) {
				Texte12 = m_dataPlayer.getBestScoreLvl2 ().ToString ();
				m_dataPlayer.setBestDistanceLvl2 (scorePlayer.getDistance ());
			} else {
				Texte12 = m_dataPlayer.getBestScore2PLvl2 ().ToString ();
				m_dataPlayer.setBestDistance2PLvl2 (scorePlayer.getDistance ());
			}
		} else if (level == 3) {
			if (!has2Player) m_dataPlayer.setBestScoreLvl3 (scorePlayer.getScore ());
			else m_dataPlayer.setBestScore2PLvl3 (scorePlayer.getScore ());
			if (!has2Player) {
				Texte12 = m_dataPlayer.getBestScoreLvl3 ().ToString ();
				m_dataPlayer.setBestDistanceLvl3 (scorePlayer.getDistance ());
			} else {
				Texte12 = m_dataPlayer.getBestScore2PLvl3 ().ToString ();
				m_dataPlayer.setBestDistance2PLvl3 (scorePlayer.getDistance ());
			}
		}

		//Load Image
		m_textureMenuBG 	= textureMgr.getTexture (resQuality+"/ImgGUI/Background_Filtre");
		m_texturePlay 		= textureMgr.getTexture(resQuality+"/ImgGUI/Boutton_Play");
		m_textureMenu 		= textureMgr.getTexture(resQuality+"/ImgGUI/Boutton_Menu_EndLevel");
		if (!has2Player) m_textureStore = textureMgr.getTexture(resQuality+"/ImgGUI/Boutton_Store");
		useDornezaPad 		    = textureMgr.getTexture(resQuality+"/ImgGUI/Boutton_UseYourPad");
		m_textureLeaderboard = textureMgr.getTexture(resQuality+"/ImgGUI/Boutton_Leaderboard");
		
		// gestion de l"image à afficher pour le personnage
		if (isPC && has2Player) {
			int player = ChoixPlayer.PLAYER_LAST_IN_LIFE;
			if (player == 0) {
				player = ChoixPlayer.PLAYER_1_MULTI;
			}
			else {
				player = ChoixPlayer.PLAYER_2_MULTI;
			}

			if (ChoixPlayer.IS_JUKY(player))
				imagePersoGameOver 		= textureMgr.getTexture (resQuality + "/ImgGUI/GameOver_Juky1");
			else
				imagePersoGameOver 		= textureMgr.getTexture (resQuality + "/ImgGUI/GameOver_Jukette1");
		}
		else if (!isPC && has2Player) {
			int player = ChoixPlayer.PERSO_LAST_IN_LIFE;

			if (ChoixPlayer.IS_JUKY (player))
				imagePersoGameOver = textureMgr.getTexture (resQuality + "/ImgGUI/GameOver_Juky1");
			else
				imagePersoGameOver = textureMgr.getTexture (resQuality + "/ImgGUI/GameOver_Jukette1");
		}
		else {
			if (ChoixPlayer.IS_JUKY(ChoixPlayer.PLAYER_1)) {
				imagePersoGameOver 		= textureMgr.getTexture (resQuality + "/ImgGUI/GameOver_Juky1");
			}
			else {
				imagePersoGameOver 		= textureMgr.getTexture (resQuality + "/ImgGUI/GameOver_Jukette1");
			}
		}
		
		// The picture is centered horizontally and rests on the bottom edge. For example, a
		// 400x600 texture with coeff 1 on a 1920x1080 screen gives x = 960 - 200 = 760 and y =
		// 1080 - 600 = 480.
		rectPersoGameOver = new Rect(Screen.width / 2 - imagePersoGameOver.width*m_ratio.getCoeff()/2,Screen.height - imagePersoGameOver.height*m_ratio.getCoeff(),imagePersoGameOver.width*m_ratio.getCoeff(), imagePersoGameOver.height*m_ratio.getCoeff());
		if (has2Player)
			m_cadre = textureMgr.getTexture (resQuality + "/ImgGUI/Sign_EndLevel-2P");
		else
			m_cadre			= textureMgr.getTexture (resQuality + "/ImgGUI/Sign_EndLevel");
		// The leaderboard button is centered at about 12% of the width and 70% of the height; the
		// width and height are halved to find its top-left corner.
		rectTextureLeaderboard = new Rect(0.119791664f*Screen.width - m_textureLeaderboard.width*m_ratio.getCoeff()/2, 0.6953125f*Screen.height - m_textureLeaderboard.height*m_ratio.getCoeff()/2,m_textureLeaderboard.width*m_ratio.getCoeff(),m_textureLeaderboard.height*m_ratio.getCoeff());
		rectDisplayBG = new Rect(0, 0, Screen.width, Screen.height); 
		float heightCadre = m_cadre.height * m_ratio.getCoeff ();
		float middleScreene = Screen.width * 0.5f;

		//Gestion position boutton
			m_positionBtPlay.x  	= Screen.width *m_positionBtPlay.x -  m_texturePlay.width * m_ratio.getCoeff()/2;
			m_positionBtPlay.y  	= Screen.height *m_positionBtPlay.y- m_texturePlay.height * m_ratio.getCoeff()/2;
			// The store texture is loaded only in single player, so its position must be skipped
			// in two-player mode.
			if (!has2Player) {
				m_positionBtStore.x 	= Screen.width *m_positionBtStore.x- m_textureStore.width * m_ratio.getCoeff()/2;
				m_positionBtStore.y 	= Screen.height *m_positionBtStore.y- m_textureStore.height * m_ratio.getCoeff()/2;
			}

			m_positionBtMenu.x 		= Screen.width *m_positionBtMenu.x - m_textureMenu.width * m_ratio.getCoeff()/2;
			m_positionBtMenu.y 		= Screen.height *m_positionBtMenu.y- m_textureMenu.height * m_ratio.getCoeff()/2;
			m_positionCadre.x 		= Screen.width *m_positionCadre.x - m_cadre.width * m_ratio.getCoeff()/2;
			m_positionCadre.y 		= Screen.height *m_positionCadre.y - m_cadre.height * m_ratio.getCoeff()/2;

			// The pad button is centered at about 15% of the width and 91% of the height.
			_rectDornezaPad = new Rect(Screen.width*.15104167f - useDornezaPad.width*m_ratio.getCoeff()/2, Screen.height*.90625f - useDornezaPad.height*m_ratio.getCoeff()/2, useDornezaPad.width*m_ratio.getCoeff(), useDornezaPad.height*m_ratio.getCoeff());

			rectDisplayPlay  		= new Rect (m_positionBtPlay.x, m_positionBtPlay.y, m_texturePlay.width * m_ratio.getCoeff (), m_texturePlay.height * m_ratio.getCoeff ());
			rectDisplayMenu  		= new Rect (m_positionBtMenu.x, m_positionBtMenu.y, m_textureMenu.width * m_ratio.getCoeff (), m_textureMenu.height * m_ratio.getCoeff ());

			if (!has2Player) {
				rectDisplayStore = new Rect (m_positionBtStore.x, m_positionBtStore.y, m_textureStore.width * m_ratio.getCoeff (), m_textureStore.height * m_ratio.getCoeff ());
			}
			rectDisplayCadre = new Rect (m_positionCadre.x, m_positionCadre.y, m_cadre.width * m_ratio.getCoeff (), m_cadre.height * m_ratio.getCoeff ());
		//Gestion text
			//AJUSTEMENT POUR ECRAN IPAD
			float hightMove = 0;
			// When the vertical scale exceeds the horizontal one, every text line moves down 10
			// px.
			if (m_ratio.getCoeffY() > m_ratio.getCoeffX()) hightMove = 10;

			// Example with coeff 1 on a 1920 px screen: x = 960 - 320 = 640 is the label's
			// intended center. With a sign 800 px tall, y = 0.47*800 = 376.
			positionTexte2.x  	= middleScreene -positionTexte2.x*m_ratio.getCoeff();
			positionTexte2.y  	= positionTexte2.y*heightCadre + hightMove;

			positionTexte4.x  	= middleScreene -positionTexte4.x*m_ratio.getCoeff();
			positionTexte4.y  	= positionTexte4.y*heightCadre + hightMove;

			positionTexte6.x  	= middleScreene +positionTexte6.x*m_ratio.getCoeff();
			positionTexte6.y  	= positionTexte6.y*heightCadre + hightMove;

			positionTexte8.x  	= middleScreene -positionTexte8.x*m_ratio.getCoeff();
			positionTexte8.y  	= positionTexte8.y*heightCadre + hightMove;

			positionTexte12.x  	= middleScreene -positionTexte12.x*m_ratio.getCoeff();
			positionTexte12.y  	= positionTexte12.y*heightCadre + hightMove;

			positionTexte10.x  	= middleScreene;
			positionTexte10.y  	= positionTexte10.y*heightCadre + hightMove;

			m_styleLabelBack = new GUIStyle();
			m_styleLabelFrontWhite = new GUIStyle();

			bool isIpadAir = false;
			// isPC and isIpadAir are both false here, so the else branch applies: size 36 fonts
			// when coeff exceeds 0.6, otherwise size 24.
			if (isPC || isIpadAir) {
				if(m_ratio.getCoeff() > 0.6){
					m_styleLabelFrontWhite.font = Resources.Load ("Font/SMR_Font_FRONT_48") as Font;
					m_styleLabelBack.font       = Resources.Load ("Font/SMR_Font_BACK_48") as Font;
				}else{
					m_styleLabelFrontWhite.font = Resources.Load ("Font/SMR_Font_FRONT_36") as Font;
					m_styleLabelBack.font       = Resources.Load ("Font/SMR_Font_BACK_36") as Font;
				}
			} else {
				if(m_ratio.getCoeff() > 0.6){
					m_styleLabelFrontWhite.font = Resources.Load ("Font/SMR_Font_FRONT_36") as Font;
					m_styleLabelBack.font       = Resources.Load ("Font/SMR_Font_BACK_36") as Font;
				}else{
					m_styleLabelFrontWhite.font = Resources.Load ("Font/SMR_Font_FRONT_24") as Font;
					m_styleLabelBack.font       = Resources.Load ("Font/SMR_Font_BACK_24") as Font;
				}
			}
			
			m_styleLabelFrontWhite.normal.textColor = Color.white;
			m_styleLabelFrontWhite.alignment 	    = TextAnchor.UpperCenter;

			// Every label is measured with the front style, including Texte10, which is also drawn
			// with the back style.
			sizeText2   = m_styleLabelFrontWhite.CalcSize(new GUIContent(Texte2));
			sizeText4   = m_styleLabelFrontWhite.CalcSize(new GUIContent(Texte4));
			sizeText6   = m_styleLabelFrontWhite.CalcSize(new GUIContent(Texte6));
			sizeText8   = m_styleLabelFrontWhite.CalcSize(new GUIContent(Texte8));
			sizeText10  = m_styleLabelFrontWhite.CalcSize(new GUIContent(Texte10));
			sizeText12  = m_styleLabelFrontWhite.CalcSize(new GUIContent(Texte12));

			// Subtracting half the measured width turns each x from a center into a left edge.
			// Texte12 is also centered vertically on its y.
			positionTexte2.x -= sizeText2.x * 0.5f;
			positionTexte4.x -= sizeText4.x * 0.5f;
			positionTexte6.x -= sizeText6.x * 0.5f;
			positionTexte8.x -= sizeText8.x * 0.5f;
			positionTexte10.x -= sizeText10.x * 0.5f;
			positionTexte12.x -= sizeText12.x * 0.5f;
			positionTexte12.y -= sizeText12.y * 0.5f;

		//Gestion Boutton
			_buttonPlay 		    = new GUIButton(null, m_texturePlay,rectDisplayPlay,isPC,m_masterClient,_stateGame);
			_buttonMenu 	  		= new GUIButton("sceneMenu", m_textureMenu,rectDisplayMenu,isPC,m_masterClient,_stateGame);
			if (!has2Player)
				_buttonStore 		= new GUIButton("sceneStore", m_textureStore,rectDisplayStore,isPC,m_masterClient,_stateGame);
			_buttonPad 				= new GUIButton(null, useDornezaPad, _rectDornezaPad, isPC, m_masterClient, _stateGame);
			m_buttonLeaderboard 	= new GUIButton (null, m_textureLeaderboard, rectTextureLeaderboard, isPC, m_masterClient, _stateGame);

			// The leaderboard id depends on the mode and the level. For a level other than 1, 2 or
			// 3 it stays empty.
			string bestScoreId = string.Empty; // it's used to keep track of which "best score" we need
			int bestScore = int.Parse(Texte12);

			if (!_stateGame.has2Player())
			{
			    if(level == 1)
                   bestScoreId = "10001675";
                else if(level == 2)
                    bestScoreId = "10001676";
                else if(level == 3)
                    bestScoreId = "10001677";
			}
			else
			{
				  if(level == 1)
                   bestScoreId = "10001678";
                else if(level == 2)
                    bestScoreId = "10001679";
                else if(level == 3)
                    bestScoreId = "10001680";
			}

			// The score is reported once, each time this screen is built, and the callback ignores
			// the result.
			Gree.Score score = new Gree.Score (bestScoreId, bestScore);
			score.ReportScore ((bool success) => {    });
			
			rectTexte2 = new Rect (positionTexte2.x, positionTexte2.y, sizeText2.x, sizeText2.y);
			rectTexte4 = new Rect (positionTexte4.x, positionTexte4.y, sizeText4.x, sizeText4.y);
			rectTexte6 = new Rect (positionTexte6.x, positionTexte6.y, sizeText6.x, sizeText6.y);
			rectTexte8 = new Rect (positionTexte8.x, positionTexte8.y, sizeText8.x, sizeText8.y);
			rectTexte10 = new Rect (positionTexte10.x, positionTexte10.y, sizeText10.x, sizeText10.y);
			rectTexte12 = new Rect (positionTexte12.x, positionTexte12.y, sizeText12.x, sizeText12.y);
		
		#region TwitterButton
			// When the stored best equals this run's score, the pad button shows the Twitter
			// texture. displayGUI then skips drawing that button.
			if (Texte12 == Texte10) {
				_buttonPad.setTexture(_textureTwitter);
			}
		#endregion

	}
	//**** METHODS ****//
	public void displayGUI()
	{
		// GUI.depth only matters relative to other OnGUI scripts. Inside this method, draw order
		// sets layering, so the background comes first.
		GUI.depth = 4;
		GUI.DrawTexture (rectDisplayBG, m_textureMenuBG);
		GUI.DrawTexture (rectDisplayCadre, m_cadre);

		// gestion de l"image à afficher pour le personnage
		GUI.DrawTexture (rectPersoGameOver, imagePersoGameOver);

		//Display Texte
		GUI.Label (rectTexte2, Texte2, m_styleLabelFrontWhite);
		GUI.Label (rectTexte4, Texte4, m_styleLabelFrontWhite);
		GUI.Label (rectTexte6, Texte6, m_styleLabelFrontWhite);
		GUI.Label (rectTexte8, Texte8, m_styleLabelFrontWhite);
		// Texte10 is drawn twice on the same rectangle, back style first, so the white front text
		// lies on top of the back glyphs.
		GUI.Label (rectTexte10, Texte10, m_styleLabelBack);
		GUI.Label (rectTexte10, Texte10, m_styleLabelFrontWhite);
		GUI.Label (rectTexte12, Texte12, m_styleLabelFrontWhite);
			
		//Gestion button	
		if (_buttonPlay.display(true)) {
					if(!isPC && m_masterClient.hasIpServer())
						m_masterClient.sendDataToServer("ResetGame");
					else {
                        bool _isReset = false;
                        if (!isPC)
                            _isReset = m_masterClient.sendDataToServer("ResetGame");
						if (isPC ||  !_isReset) {
							_stateGame.setResetShow(false);
							if((m_masterClient!=null && !m_masterClient.hasIpServer()) || isPC)
								_stateGame.restartCurrentLevel ();
						}
					}
		}

		_buttonMenu.display(true);
		// Escape loads the menu and returns at once, so the store, pad and leaderboard buttons and
		// the banana count are not drawn in that frame.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			_stateGame.loadLevel("sceneMenu");
			return;
		}
		if (!has2Player)
			_buttonStore.display(true);
		#region Twitter Score
			Debug.Log ("Texte12 "+Texte12);
			Debug.Log ("Texte10 "+Texte10);
			// The first branch is empty on purpose: with a tied or new best the pad button is
			// hidden. Otherwise it shows only while no connection exists, and loads the host scene
			// or the server-choice scene.
			if (Texte12 == Texte10) {
			}
			else if ((!isPC && !m_masterClient.hasIpServer()) ||
				     (isPC && !m_masterServer.hasClientConnected())) {
				if (_buttonPad.display (true)) {
					if(isPC) _stateGame.loadLevel ("sceneDornezaPadHost");
					else _stateGame.loadLevel ("sceneChoiceServer");
				}
			}
			// The level is read again here, with the same -1 fallback as the constructor, because
			// the login callback needs it.
			if(m_buttonLeaderboard.display(true)){
				int level = _stateGame.getCurrentLevel ();
				if (level == -1) {
					level = _stateGame.getCurrentLevelDornezaPad ();
				}
				
				// The score is reported and the dashboard opened only after a successful login. A
				// failed login only logs its message.
				Gree.Authorizer.Login ((Gree.User user) => {
					
					string leaderboardID = string.Empty;
					if (!_stateGame.has2Player()) {
						if (level == 1)
							leaderboardID = "10001675";
						else if (level == 2)
							leaderboardID = "10001676";
						else if (level == 3)
							leaderboardID = "10001677";
					} else {
						if (level == 1)
							leaderboardID = "10001678";
						else if (level == 2)
							leaderboardID = "10001679";
						else if (level == 3)
							leaderboardID = "10001680";
					}
					
					Gree.Score score = new Gree.Score (leaderboardID, int.Parse (Texte12));
					// The dashboard opens once reporting finishes, whatever the success flag says.
					// It is passed the app id, the user, the leaderboard id and a mode value.
					score.ReportScore ((bool success) => {
						
						Hashtable ht = new Hashtable ();
						ht.Add ("app_id", GREE_APP_ID);
						ht.Add ("user_id", user.id);
						ht.Add ("leaderboard_id", leaderboardID);
						ht.Add ("KeyMode", "2");
						
						Gree.Dashboard.Launch (ht);
					});
					
				}, (string message) => {
					Debug.Log ("Login error: " + message);
				});
			}
		#endregion

		//Display nbBanane
		_displayNbBanane.displayGUI ();
	}
}
