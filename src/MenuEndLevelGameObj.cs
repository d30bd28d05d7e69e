/*
 * Shows the end-of-level results screen and runs the ads, sharing and leaderboard around it. Start
 * reads the finished run from ScorePlayer1 and passes its score and distance to DataPlayer's
 * per-level, per-mode best setters. It reads the best score back, reports it to a Gree
 * leaderboard, and computes every texture, rectangle, label size and GUIButton once. Each frame,
 * OnGUI draws either a full-screen pad advertisement or the results panel, and handles the play,
 * menu, store, pad/Twitter and leaderboard buttons. A static count of how often the screen has
 * opened decides which ad, if any, Start requests. The Tapjoy callbacks subscribed in Start are
 * removed in OnDisable.
 */
using System.Collections;
using System.Security.Cryptography;
using UnityEngine;

public class MenuEndLevelGameObj : MonoBehaviour
{
    /// <summary>
    /// Sent as "app_id" in the parameters that open the leaderboard dashboard.
    /// </summary>
    private const int GREE_APP_ID = 0;

    private Texture m_texturePlay;
    private Texture m_textureMenu;
    private Texture m_textureStore;
    private Texture m_cadre;

    private Rect rectDisplayPlay;
    private Rect rectDisplayMenu;
    private Rect rectDisplayStore;
    private Rect rectDisplayCadre;

    private Texture m_textureMenuBG;
    private Rect rectDisplayBG;

    /// <summary>
    /// These hold a button centre as fractions of screen width and height until Start overwrites
    /// them in place with the pixel top-left corner; e.g. on a 1920-wide screen with a 200 px
    /// scaled texture, x 0.8333333 becomes 1600 - 100 = 1500.
    /// </summary>
    private Vector2 m_positionBtPlay = new Vector2(0.8333333f, 0.90625f);
    private Vector2 m_positionBtStore = new Vector2(0.8333333f, 0.5078125f);
    private Vector2 m_positionBtMenu = new Vector2(0.8854167f, 0.6640625f);
    private Vector2 m_positionCadre = new Vector2(0.5f, 0.25f);

	private Texture imagePersoGameOver;
	private Rect rectPersoGameOver;
	private Ratio m_ratio;

	private bool isPC = true;

	StateGame _stateGame;
	MasterClient m_masterClient;
	MasterServer m_masterServer;
	/// <summary>
	/// Each label's x starts as an offset in reference pixels from the sign's horizontal centre,
	/// scaled by the ratio coefficient, and its y as a fraction of the scaled sign height; Start
	/// replaces both with pixel coordinates. Texte2, Texte4 and Texte8 are prefixes that get the
	/// value appended.
	/// </summary>
	string Texte2 = "Distance:";
	Vector2 positionTexte2 = new Vector2(320, 0.47f);
	Vector2 sizeText2;
	string Texte4 = "Bananaz:";
	Vector2 positionTexte4 = new Vector2(320, 0.57f);
	Vector2 sizeText4;
	/// <summary>
	/// Start overwrites Texte6 and Texte10 in every case, but Texte12 only when the level is 1, 2
	/// or 3; it must parse as an int for the score reports.
	/// </summary>
	string Texte6 = "132456";
	Vector2 positionTexte6 = new Vector2(320, 0.43f);
	Vector2 sizeText6;
	string Texte8 = "Bonus:";
	Vector2 positionTexte8 = new Vector2(320, 0.68f);
	Vector2 sizeText8;
	string Texte10 = "123456";
	/// <summary>
	/// x is 0 because the score label is centred exactly on the sign's centre.
	/// </summary>
	Vector2 positionTexte10 = new Vector2(0, 0.27f);
	Vector2 sizeText10;
	string Texte12 = "123456";
	Vector2 positionTexte12 = new Vector2(320, 0.3f);
	Vector2 sizeText12;

	/// <summary>
	/// Drawn underneath the white style for the score only, giving that label a second font layer;
	/// no colour or alignment is set on it.
	/// </summary>
	UnityEngine.GUIStyle m_styleLabelBack;
	UnityEngine.GUIStyle m_styleLabelFrontWhite;

	DataPlayer m_dataPlayer;
	DisplayNbBanane _displayNbBanane;

	GUIButton _buttonPlay;
	GUIButton _buttonMenu;
	GUIButton _buttonStore;
	Texture useDornezaPad;
	Rect _rectDornezaPad;
	GUIButton _buttonPad;
	Rect rectTextureLeaderboard;
	Texture m_textureLeaderboard;
	GUIButton m_buttonLeaderboard;

	Rect rectTexte2,rectTexte4, rectTexte6, rectTexte8, rectTexte10, rectTexte12;
	bool has2Player;

	private Texture _textureTwitter;
	/// <summary>
	/// Both flags are static and reset in Start; hasTweet makes the Twitter init run once per
	/// screen, and hasTweeted, once true, makes OnGUI slide the button off to the left.
	/// </summary>
	public static bool hasTweeted;
	public static bool hasTweet = false;

	/// <summary>
	/// Static, so it keeps counting across every opening of this screen while the process lives;
	/// Start uses it to schedule ads.
	/// </summary>
	private static int nEnd;
	private Texture dornezaPadADS;
	private Texture dornezaPadA;
	private Texture dornezaPadB;
	private Texture dornezaPadBG;
	/// <summary>
	/// While true, OnGUI draws only the advertisement overlay until a tap is released.
	/// </summary>
	private bool displayDornezaPadADS;

	void Start ()
	{
        // Every handler added here is removed in OnDisable with the matching -=.
        TapjoyPlugin.SetCallbackHandler("MenuEndLevelGameObj");
        TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
        TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
        TapjoyPlugin.getFullScreenAdSucceeded += HandleGetFullScreenAdSucceeded;
        TapjoyPlugin.getFullScreenAdFailed += HandleGetFullScreenAdFailed;
        TapjoyPlugin.getDisplayAdSucceeded += HandleGetDisplayAdSucceeded;
        TapjoyPlugin.getDisplayAdFailed += HandleGetDisplayAdFailed;
		// Cleared on each opening so a tweet from an earlier result does not hide the Twitter
		// button for a new record.
		hasTweet = false;
		hasTweeted = false;
		// Skips the GUILayout pass of OnGUI, since every control here uses an explicit Rect.
		useGUILayout = false;
		_displayNbBanane = DisplayNbBanane.Instance;
		_stateGame = RefStateGame.Instance.getRefStateGame();
		m_ratio = Ratio.Instance;
		m_dataPlayer = DataPlayer.Instance;
		has2Player = _stateGame.has2Player();
		TextureMgr _textureMgr = TextureMgr.Instance;
        // quality ends as "LOW" and isPC as false, which select the texture folder and the mobile
        // branches below.
        string quality = "HIGH";
        quality = "LOW";

        isPC = false;
		// If no object with this name exists, Find returns null and the GetComponent call throws.
		m_masterClient = GameObject.Find ("GameObjectClientPad").GetComponent<MasterClient> ();
		_textureTwitter = _textureMgr.getTexture (quality + "/ImgGUI/Boutton_Twitter");
		ScorePlayer1 scorePlayer1;
		// Two-player runs read the shared multiplayer score instance, solo runs the player 1
		// instance.
		if (has2Player)
		{
			scorePlayer1 = ScorePlayer1.InstancePMulti;
		} else {
			scorePlayer1 = ScorePlayer1.InstanceP1;
		}
		// E.g. a distance of 350 makes this label "Distance:350".
		Texte2 += scorePlayer1.getDistance().ToString();
		Texte4 += scorePlayer1.getNbBanane().ToString();
		Texte8 += scorePlayer1.getBonus().ToString();
		Texte10 = scorePlayer1.getScore().ToString();
		if (!has2Player)
		{
			Texte6 = scorePlayer1.getXPLevel().ToString();
		} else {
			Texte6 = string.Empty;
		}
		// -1 means no regular level is current, so the pad level number is used instead.
		int level = _stateGame.getCurrentLevel();
		if (level == -1)
		{
			level = _stateGame.getCurrentLevelDornezaPad();
		}
		// Each branch hands this run's score and distance to the matching setter and reads the
		// best back into Texte12. Texte12 therefore shows what the getter returns after this run
		// has been offered, and later equality with Texte10 marks a record.
		if (level == 1)
		{
			if (!has2Player)
			{
				m_dataPlayer.setBestScoreLvl1(scorePlayer1.getScore());
				Texte12 = m_dataPlayer.getBestScoreLvl1().ToString();
				m_dataPlayer.setBestDistanceLvl1(scorePlayer1.getDistance());	
			} else {
				m_dataPlayer.setBestScore2PLvl1(scorePlayer1.getScore());
				Texte12 = m_dataPlayer.getBestScore2PLvl1().ToString();
				m_dataPlayer.setBestDistance2PLvl1(scorePlayer1.getDistance());	
			}
		}
		else if (level == 2)
		{
			if (!has2Player)
			{
				m_dataPlayer.setBestScoreLvl2(scorePlayer1.getScore());
				Texte12 = m_dataPlayer.getBestScoreLvl2().ToString();
				m_dataPlayer.setBestDistanceLvl2(scorePlayer1.getDistance());	
			} else {
				m_dataPlayer.setBestScore2PLvl2(scorePlayer1.getScore());
				Texte12 = m_dataPlayer.getBestScore2PLvl2().ToString();
				m_dataPlayer.setBestDistance2PLvl2(scorePlayer1.getDistance());	
			}
		}
		else if (level == 3)
		{
			if (!has2Player)
			{
				m_dataPlayer.setBestScoreLvl3(scorePlayer1.getScore());
				Texte12 = m_dataPlayer.getBestScoreLvl3().ToString();
				m_dataPlayer.setBestDistanceLvl3(scorePlayer1.getDistance());	
			} else {
				m_dataPlayer.setBestScore2PLvl3(scorePlayer1.getScore());
				Texte12 = m_dataPlayer.getBestScore2PLvl3().ToString();
				m_dataPlayer.setBestDistance2PLvl3(scorePlayer1.getDistance());	
			}
		}

		m_textureMenuBG 		= _textureMgr.getTexture(quality + "/ImgGUI/Background_Filtre");


		m_texturePlay = _textureMgr.getTexture (quality + "/ImgGUI/Boutton_Play");
        m_textureMenu = _textureMgr.getTexture(quality + "/ImgGUI/Boutton_Menu_EndLevel");
		if (!has2Player)
		{
			m_textureStore = _textureMgr.getTexture(quality + "/ImgGUI/Boutton_Store");
		}
		useDornezaPad = _textureMgr.getTexture (quality + "/ImgGUI/Boutton_UseYourPad");
		m_textureLeaderboard = _textureMgr.getTexture(quality + "/ImgGUI/Boutton_Leaderboard"); 
		if (isPC && has2Player)
		{
			// 0 means the first multiplayer player was last alive; any other value maps to the
			// second.
			int player = ChoixPlayer.PLAYER_LAST_IN_LIFE;
			if (player == 0)
			{
				player = ChoixPlayer.PLAYER_1_MULTI;
			} else {
				player = ChoixPlayer.PLAYER_2_MULTI;
			}
			if (ChoixPlayer.IS_JUKY(player))
			{
				imagePersoGameOver = _textureMgr.getTexture(quality + "/ImgGUI/GameOver_Juky1");
			} else {
				imagePersoGameOver = _textureMgr.getTexture(quality + "/ImgGUI/GameOver_Jukette1");
			}
		} else
		{
			// In two-player mode the last character alive picks the portrait; otherwise PLAYER_1's
			// character does.
			if (!isPC && has2Player)
			{
				int player = ChoixPlayer.PERSO_LAST_IN_LIFE;
				if (ChoixPlayer.IS_JUKY(player))
				{
                    imagePersoGameOver = _textureMgr.getTexture(quality + "/ImgGUI/GameOver_Juky1");
				} else {
                    imagePersoGameOver = _textureMgr.getTexture(quality + "/ImgGUI/GameOver_Jukette1");
				}
			} else {
				if (ChoixPlayer.IS_JUKY(ChoixPlayer.PLAYER_1))
				{
                    imagePersoGameOver = _textureMgr.getTexture(quality + "/ImgGUI/GameOver_Juky1");
				} else {
                    imagePersoGameOver = _textureMgr.getTexture(quality + "/ImgGUI/GameOver_Jukette1");
				}
			}
		}
		// The portrait is centred horizontally and sits on the bottom edge; e.g. on 1280x720 with
		// a 400x300 texture and coefficient 0.5 it is 200x150 at x 640 - 100 = 540, y 720 - 150 =
		// 570.
		rectPersoGameOver = new Rect(Screen.width / 2 - imagePersoGameOver.width * m_ratio.getCoeff() / 2, Screen.height - imagePersoGameOver.height * m_ratio.getCoeff(), imagePersoGameOver.width * m_ratio.getCoeff(), imagePersoGameOver.height * m_ratio.getCoeff());
		if (has2Player)
		{
            m_cadre = _textureMgr.getTexture(quality + "/ImgGUI/Sign_EndLevel-2P");
		} else {
            m_cadre = _textureMgr.getTexture(quality + "/ImgGUI/Sign_EndLevel");
		}
		// Centred at about 12% of the width and 69.5% of the height, with the same
		// centre-to-corner conversion as the other buttons.
		rectTextureLeaderboard = new Rect (Screen.width * 0.119791664f - m_textureLeaderboard.width * m_ratio.getCoeff() / 2f,
			                         Screen.height * 0.6953125f - m_textureLeaderboard.height * m_ratio.getCoeff() / 2, 
			                         m_textureLeaderboard.width * m_ratio.getCoeff(),
			                         m_textureLeaderboard.height * m_ratio.getCoeff());
		rectDisplayBG = new Rect (0, 0, Screen.width, Screen.height);

		// The scaled sign height drives the vertical placement of every label below.
		float heightCadre = m_cadre.height * m_ratio.getCoeff();

		float centerCadreX = Screen.width * 0.5f;

		m_positionBtPlay.x = Screen.width * m_positionBtPlay.x - m_texturePlay.width * m_ratio.getCoeff()/2;
		m_positionBtPlay.y = Screen.height * m_positionBtPlay.y - m_texturePlay.height * m_ratio.getCoeff()/2;

		// The store texture is loaded only in solo mode, so every use of it, here and in OnGUI,
		// stays behind the same !has2Player check.
		if (!has2Player)
		{
			m_positionBtStore.x = Screen.width * m_positionBtStore.x - m_textureStore.width * m_ratio.getCoeff()/2;
			m_positionBtStore.y = Screen.height * m_positionBtStore.y - m_textureStore.height * m_ratio.getCoeff()/2;
		}
		m_positionBtMenu.x = Screen.width * m_positionBtMenu.x - m_textureMenu.width * m_ratio.getCoeff()/2;
        m_positionBtMenu.y = Screen.height * m_positionBtMenu.y - m_textureMenu.height * m_ratio.getCoeff()/2;

		m_positionCadre.x = Screen.width * m_positionCadre.x - m_cadre.width * m_ratio.getCoeff()/2;
		m_positionCadre.y = Screen.height * m_positionCadre.y - m_cadre.height * m_ratio.getCoeff()/2;

		_rectDornezaPad = new Rect (Screen.width * 0.15104167f - useDornezaPad.width * m_ratio.getCoeff() / 2,
		                         Screen.height * 0.90625f - useDornezaPad.height * m_ratio.getCoeff() / 2,
		                         useDornezaPad.width * m_ratio.getCoeff(), useDornezaPad.height * m_ratio.getCoeff());
		rectDisplayPlay  = new Rect(m_positionBtPlay.x,m_positionBtPlay.y, m_texturePlay.width * m_ratio.getCoeff(), m_texturePlay.height * m_ratio.getCoeff());
		rectDisplayMenu  = new Rect(m_positionBtMenu.x,m_positionBtMenu.y,m_textureMenu.width * m_ratio.getCoeff(), m_textureMenu.height * m_ratio.getCoeff());
		if (!has2Player)
		{
			rectDisplayStore = new Rect(m_positionBtStore.x,m_positionBtStore.y, m_textureStore.width * m_ratio.getCoeff(), m_textureStore.height * m_ratio.getCoeff());
		}
		rectDisplayCadre = new Rect(m_positionCadre.x,m_positionCadre.y, m_cadre.width * m_ratio.getCoeff(), m_cadre.height * m_ratio.getCoeff());

		// When the vertical scale exceeds the horizontal one, all labels are pushed down 10 px.
		float offsetYForSign = 0;
		if (m_ratio.getCoeffY() > m_ratio.getCoeffX())
		{
			offsetYForSign = 10;
		}
		// E.g. centre 640, coefficient 0.5: x = 640 - 320 * 0.5 = 480; with a 400 px sign, y =
		// 0.47 * 400 = 188, measured from the screen top, plus the offset.
		positionTexte2.x = centerCadreX - positionTexte2.x * m_ratio.getCoeff();
		positionTexte2.y = positionTexte2.y* heightCadre + offsetYForSign;

		positionTexte4.x = centerCadreX - positionTexte4.x * m_ratio.getCoeff();
		positionTexte4.y = positionTexte4.y * heightCadre + offsetYForSign;

		// Texte6 is the only label placed to the right of the centre, hence the plus sign.
		positionTexte6.x = centerCadreX + positionTexte6.x * m_ratio.getCoeff();
		positionTexte6.y = positionTexte6.y * heightCadre + offsetYForSign;

		positionTexte8.x = centerCadreX - positionTexte8.x * m_ratio.getCoeff();
		positionTexte8.y = positionTexte8.y * heightCadre + offsetYForSign;

		positionTexte12.x = centerCadreX - positionTexte12.x * m_ratio.getCoeff();
		positionTexte12.y = positionTexte12.y * heightCadre + offsetYForSign;

		positionTexte10.x = centerCadreX;
		positionTexte10.y = positionTexte10.y * heightCadre + offsetYForSign;

		m_styleLabelBack = new UnityEngine.GUIStyle();
		m_styleLabelFrontWhite = new UnityEngine.GUIStyle();

		// With isPC false and IPadRetina false, the mobile branch is used: 36-size fonts when the
		// coefficient exceeds 0.6, 24-size otherwise.
		bool IPadRetina = false;
		if (isPC || IPadRetina)
		{
			if (m_ratio.getCoeff() > 0.6)
			{
				m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_48") as Font;
				m_styleLabelBack.font = Resources.Load("Font/SMR_Font_BACK_48") as Font;
			} else {
				m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_36") as Font;
				m_styleLabelBack.font = Resources.Load("Font/SMR_Font_BACK_36") as Font;
			}
		} else {
			if (m_ratio.getCoeff() > 0.6)
			{
				m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_36") as Font;
				m_styleLabelBack.font = Resources.Load("Font/SMR_Font_BACK_36") as Font;
			} else {
				m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_24") as Font;
				m_styleLabelBack.font = Resources.Load("Font/SMR_Font_BACK_24") as Font;
			}
		}
		m_styleLabelFrontWhite.normal.textColor = Color.white;
		m_styleLabelFrontWhite.alignment = TextAnchor.UpperCenter;

		// All sizes are measured with the white style; each label is then shifted left by half its
		// width so its x is its centre, and Texte12 is also shifted up by half its height.
		sizeText2 = m_styleLabelFrontWhite.CalcSize(new GUIContent(Texte2));
		sizeText4 = m_styleLabelFrontWhite.CalcSize(new GUIContent(Texte4));
		sizeText6 = m_styleLabelFrontWhite.CalcSize(new GUIContent(Texte6));
		sizeText8 = m_styleLabelFrontWhite.CalcSize(new GUIContent(Texte8));
		sizeText10 = m_styleLabelFrontWhite.CalcSize(new GUIContent(Texte10));
		sizeText12 = m_styleLabelFrontWhite.CalcSize(new GUIContent(Texte12));
		positionTexte2.x = positionTexte2.x - sizeText2.x * 0.5f;
		positionTexte4.x = positionTexte4.x - sizeText4.x * 0.5f;
		positionTexte6.x = positionTexte6.x - sizeText6.x * 0.5f;
		positionTexte8.x = positionTexte8.x - sizeText8.x * 0.5f;
		positionTexte10.x = positionTexte10.x - sizeText10.x * 0.5f;
		positionTexte12.x = positionTexte12.x - sizeText12.x * 0.5f;
		positionTexte12.y = positionTexte12.y - sizeText12.y * 0.5f;

		// Buttons built with a null scene name are acted on here through the return value of
		// display; the menu and store buttons receive their scene names.
		_buttonPlay = new GUIButton(null, m_texturePlay, rectDisplayPlay, isPC, m_masterClient, _stateGame);
		_buttonMenu = new GUIButton("sceneMenu", m_textureMenu, rectDisplayMenu, isPC, m_masterClient, _stateGame);
		if (!has2Player)
		{
			_buttonStore = new GUIButton("sceneStore", m_textureStore, rectDisplayStore, isPC, m_masterClient, _stateGame);
		}
		_buttonPad 	 = new GUIButton(null, useDornezaPad, _rectDornezaPad, isPC, m_masterClient, _stateGame);

		m_buttonLeaderboard = new GUIButton(null, m_textureLeaderboard, rectTextureLeaderboard, isPC, m_masterClient, _stateGame);

		// The id depends on mode and level and stays empty for any level other than 1, 2 or 3.
		string leaderboardID = string.Empty;
		if (!_stateGame.has2Player())
		{
			if (level == 1)
			{
				leaderboardID = "10001675";
			}
			else if (level == 2)
			{
				leaderboardID = "10001676";
			}
			else if (level == 3)
			{
				leaderboardID = "10001677";
			}
		}
		else
		{
			if (level == 1)
			{
				leaderboardID = "10001678";
			}
			else if (level == 2)
			{
				leaderboardID = "10001679";
			}
			else if (level == 3)
			{
				leaderboardID = "10001680";
			}
		}
		// int.Parse throws FormatException if Texte12 is not numeric; the result of the report is
		// ignored.
		Gree.Score scores = new Gree.Score(leaderboardID, int.Parse(Texte12));
		scores.ReportScore((bool success) => {
			// Do nothing
		});

		rectTexte2 = new Rect(positionTexte2.x, positionTexte2.y, sizeText2.x, sizeText2.y);
		rectTexte4 = new Rect(positionTexte4.x, positionTexte4.y, sizeText4.x, sizeText4.y);
		rectTexte6 = new Rect(positionTexte6.x, positionTexte6.y, sizeText6.x, sizeText6.y);
		rectTexte8 = new Rect(positionTexte8.x, positionTexte8.y, sizeText8.x, sizeText8.y);
		rectTexte10 = new Rect(positionTexte10.x, positionTexte10.y, sizeText10.x, sizeText10.y);
		rectTexte12 = new Rect(positionTexte12.x, positionTexte12.y, sizeText12.x, sizeText12.y);
		// This is a string comparison, so a record means the stored best equals this score
		// exactly. E.g. score 1500 with best 1500 turns the pad button into a Twitter button; with
		// best 2000 it stays the pad button.
		if (Texte12 == Texte10)
		{
			this.gameObject.AddComponent<TwitterAndroidEventListener> ();
			_buttonPad.setTexture(_textureTwitter);
		}

        // The pad ad comes first for players who never used the pad, at counts 5, 15 … 95, and
        // returns so no Tapjoy ad is requested in the same opening. E.g. count 4 requests Tapjoy;
        // count 5 shows the pad ad, or nothing if the pad was used.
        nEnd++;
        if (!DataPlayer.Instance.pikypadIsUsed())
        {
            int[] cpt = { 5, 15, 25, 35, 45, 55, 65, 75, 85, 95 };
            for (int i = 0; i < cpt.Length; ++i)
            {
                if (nEnd == cpt[i])
                {
                    displayDornezaPadADS = true;
                    dornezaPadADS = _textureMgr.getTexture("LOW/ImgGUI/Advertisement_DornezaPad");
                    dornezaPadA = _textureMgr.getTexture("LOW/ImgGUI/Background_DornezaPad_A");
                    dornezaPadB = _textureMgr.getTexture("LOW/ImgGUI/Background_DornezaPad_B");
                    dornezaPadBG = _textureMgr.getTexture("LOW/ImgGUI/Background_DornezaPad");
                    return;
                }
            }
        }

        // Players who have bought something never reach the Tapjoy request.
        if (DataPlayer.Instance.hasBoughtSomething())
            return;

        int[] array = { 2, 4, 6, 8, 11, 13, 16, 18, 21, 23 };
        for (int i = 0; i < array.Length; ++i )
            if ( nEnd == array[i])
            {
                // Attaches the thread to the Java VM before the plugin makes its Android calls.
                AndroidJNI.AttachCurrentThread();
                TapjoyPlugin.EnableLogging(true);
                TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY");
                // The request is asynchronous; HandleGetFullScreenAdSucceeded shows the ad once it
                // has arrived.
                TapjoyPlugin.GetFullScreenAd();
                return;
            }       
    }

    public void HandleGetFullScreenAdSucceeded()
    {
        Debug.Log("HandleGetFullScreenAdSucceeded");
        // Shows the ad only after the fetch has succeeded.
        TapjoyPlugin.ShowFullScreenAd();
    }

    public void HandleGetFullScreenAdFailed()
    {
        Debug.Log("HandleGetFullScreenAdFailed");
    }

    public void HandleGetDisplayAdSucceeded()
    {
        Debug.Log("HandleGetDisplayAdSucceeded");
        TapjoyPlugin.ShowDisplayAd();
    }

    public void HandleGetDisplayAdFailed()
    {
        Debug.Log("HandleGetDisplayAdFailed");
    }

    public void HandleTapjoyConnectSuccess()
    {
        print("HandleTapjoyConnectSuccess");
    }

    public void HandleTapjoyConnectFailed()
    {
        print("HandleTapjoyConnectFailed");
    }

    /// <summary>
    /// Unsubscribing stops the plugin's events from calling this component once it is disabled.
    /// </summary>
    void OnDisable()
    {
        TapjoyPlugin.getFullScreenAdSucceeded -= HandleGetFullScreenAdSucceeded;
        TapjoyPlugin.getFullScreenAdFailed -= HandleGetFullScreenAdFailed;
        TapjoyPlugin.getDisplayAdSucceeded -= HandleGetDisplayAdSucceeded;
        TapjoyPlugin.getDisplayAdFailed -= HandleGetDisplayAdFailed;
        TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
        TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
    }



    public void OnGUI()
	{
		GUI.depth = 4;
        if (displayDornezaPadADS)
        {
            // GetMouseButton is already false on the frame of release, so the release check has to
            // sit inside this not-held branch.
            if (!Input.GetMouseButton(0))
            {
                GUI.DrawTexture(rectDisplayBG, dornezaPadBG);
                // Releasing on the left half opens the link and closes the overlay; releasing on
                // the right half just closes it.
                if (Input.GetMouseButtonUp(0))
                {
                    Vector3 mousePos = Input.mousePosition;
                    if (mousePos.x < Screen.width * 0.5f)
                    {
                        Application.OpenURL("http://www.promo.example/ad");
                        displayDornezaPadADS = false;
                    }
                    else
                        displayDornezaPadADS = false;
                }
            }
            else
            {
                Vector3 mousePos = Input.mousePosition;
                // While held, the half under the pointer picks the A or B background as press
                // feedback.
                if (mousePos.x < Screen.width * 0.5f)
                {
                    GUI.DrawTexture(rectDisplayBG, dornezaPadA);
                }
                else
                {
                    GUI.DrawTexture(rectDisplayBG, dornezaPadB);
                }
            }
            // The ad art is drawn last, over whichever background was chosen.
            GUI.DrawTexture(rectDisplayBG, dornezaPadADS);
        }
        else
        {
            GUI.DrawTexture(rectDisplayBG, m_textureMenuBG);

            GUI.DrawTexture(rectDisplayCadre, m_cadre);
            GUI.DrawTexture(rectPersoGameOver, imagePersoGameOver);

            GUI.Label(rectTexte2, Texte2, m_styleLabelFrontWhite);
            GUI.Label(rectTexte4, Texte4, m_styleLabelFrontWhite);
            GUI.Label(rectTexte6, Texte6, m_styleLabelFrontWhite);
            GUI.Label(rectTexte8, Texte8, m_styleLabelFrontWhite);

            // The score is drawn twice in the same rect, back font first and white front on top,
            // to layer the two fonts.
            GUI.Label(rectTexte10, Texte10, m_styleLabelBack);
            GUI.Label(rectTexte10, Texte10, m_styleLabelFrontWhite);
            GUI.Label(rectTexte12, Texte12, m_styleLabelFrontWhite);

            bool sendDataSuccess;
            // On mobile with a known server IP, only "ResetGame" is sent. Without one, the send is
            // still tried, and if it returns false the reset display is turned off and the level
            // restarts locally because there is no server IP.
            if (_buttonPlay.display(true))
            {
                if (!isPC && m_masterClient.hasIpServer())
                {
                    m_masterClient.sendDataToServer("ResetGame");
                }
                else
                {
                    sendDataSuccess = false;
                    if (!isPC)
                    {
                        sendDataSuccess = m_masterClient.sendDataToServer("ResetGame");
                    }
                    if (isPC || !sendDataSuccess)
                    {
                        _stateGame.setResetShow(false);
                        if (m_masterClient != null && !m_masterClient.hasIpServer() || isPC)
                        {
                            _stateGame.restartCurrentLevel();
                        }
                    }
                }
            }
            // Its result is ignored; the scene name was given to the button when it was built.
            _buttonMenu.display(true);
            // Escape, which is the Android back key, loads the menu and returns, skipping the rest
            // of this frame's drawing.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                _stateGame.loadLevel("sceneMenu");
                return;
            }
            if (!has2Player)
            {
                _buttonStore.display(true);
            }
            if (Texte12 == Texte10)
            {
                // The first press stores the best score for the Twitter listener and initialises
                // Twitter.
                if (_buttonPad.display(true) && !hasTweet && !hasTweet)
                {
                    hasTweet = true;
                    TwitterAndroidEventListener.bestScore = Texte12;
                    TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
                }
                // Slides the button left by 150 px per second until its right edge is at or beyond
                // 0; e.g. width 200 at x 100 takes 300 / 150 = 2 s.
                if (hasTweeted && _rectDornezaPad.x + _rectDornezaPad.width > 0)
                {
                    _rectDornezaPad = new Rect(_rectDornezaPad.x - 150 * Time.deltaTime,
                                            _rectDornezaPad.y,
                                            _rectDornezaPad.width, _rectDornezaPad.height);
                    _buttonPad.setRectIfChanged(_rectDornezaPad);
                }
            }
            else
            {
                // With isPC false, the right-hand side stops at isPC, so m_masterServer is never
                // read; the pad button appears only while no server IP is known.
                if (!isPC && !m_masterClient.hasIpServer() || isPC && !m_masterServer.hasClientConnected())
                {
                    if (_buttonPad.display(true))
                    {
                        if (!isPC)
                        {
                            _stateGame.loadLevel("sceneChoiceServer");
                        }
                        else
                        {
                            _stateGame.loadLevel("sceneDornezaPadHost");
                        }
                    }
                }
            }

            if (m_buttonLeaderboard.display(true))
            {
                // The level is worked out again the same way as in Start because only Texte12 was
                // kept.
                int level = _stateGame.getCurrentLevel();
                if (level == -1)
                {
                    level = _stateGame.getCurrentLevelDornezaPad();
                }
                Gree.Authorizer.Login(user =>
                {
                    string leaderboardID = string.Empty;
                    if (!_stateGame.has2Player())
                    {
                        if (level == 1)
                        {
                            leaderboardID = "10001675";
                        }
                        else if (level == 2)
                        {
                            leaderboardID = "10001676";
                        }
                        else if (level == 3)
                        {
                            leaderboardID = "10001677";
                        }
                    }
                    else
                    {
                        if (level == 1)
                        {
                            leaderboardID = "10001678";
                        }
                        else if (level == 2)
                        {
                            leaderboardID = "10001679";
                        }
                        else if (level == 3)
                        {
                            leaderboardID = "10001680";
                        }
                    }
                    // The score is reported again before the dashboard opens, and the dashboard
                    // opens whatever the report returns; a login failure is only logged.
                    Gree.Score scores = new Gree.Score(leaderboardID, int.Parse(Texte12));
                    scores.ReportScore((bool success) =>
                    {
                        Hashtable parameters = new Hashtable();
                        parameters.Add("app_id", GREE_APP_ID);
                        parameters.Add("user_id", user.id);
                        parameters.Add("leaderboard_id", leaderboardID);
                        parameters.Add("KeyMode", "2");
                        Gree.Dashboard.Launch(parameters);
                    });
                }, message =>
                {
                    Debug.Log("Login error: " + message);
                });
            }

            // The banana counter is drawn last, on top of the panel.
            _displayNbBanane.displayGUI();
        }
	}
}
