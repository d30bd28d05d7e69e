/*
 * Runs the heads-up display of a level on top of Unity's immediate-mode GUI and a sprite and text
 * toolkit. The constructor loads every texture, sprite and text instance once, and sizes each
 * rectangle from the screen size times the Ratio coefficient. UpdateInfo sets which item icon
 * shows and makes it blink on each call, and refreshes the banana, score, distance and life texts
 * on every eleventh call. displayGUI draws either the pause menu or the timed banners (Let's Go,
 * speeding-up, 2D with clouds, welcome back, achievement). ressucite, DisplaySpeedingUp,
 * beginZone51 and displayAnim2D only set flags and reset timers, which displayGUI then reads and
 * advances by Time.deltaTime.
 */
using UnityEngine;

/// <summary>
/// A plain class, not a component. It creates two GameObjects of its own only so that iTween has
/// transforms to move, then copies their positions back into GUI rectangles each time it draws.
/// </summary>
public class GUILevel{

	/// <summary>
	/// Delays in seconds, compared against timers that displayGUI advances. timeToPlay2D is also
	/// the hold time of the second step of every banner animation built in the constructor.
	/// </summary>
	private const float timeToPlayLeftsGo=0.5f;
	private const float timeToPlaySpeedingUp=1.0f;
	private const float timeToPlay2D=1.2f;
    private const float timeMaxDisplayWelcome = 3.5f;
	private const float timeMaxDisplay = 3.0f;
    private const string szDistance = "Distance";
    private const string szScore = "Score";
    /// <summary>
    /// UpdateInfo's counter must reach this value before the texts refresh, so with 10 they refresh
    /// on one call in eleven. The same value is also added as a pixel offset when the banana icon
    /// is placed.
    /// </summary>
    private const int timeMaxToUpdateInfo = 10;
	private Texture m_texturePause;
	private Texture m_texturePauseBG;
    private Texture m_textureFeuille;
    private Texture m_textureImgPause;
    private Texture m_textureResume;
    private Texture m_textureRestart;
    private Texture m_textureMenu;
    
    /// <summary>
    /// Pause-menu rectangles, computed once in the constructor from the screen size at that moment.
    /// </summary>
    private Rect rectDisplaySignPause;
    private Rect rectDisplayBackgroundPause;
    private Rect rectDisplayResume;
    private Rect rectDisplayRestart;
    private Rect rectDisplayMenu;

    /*vector 2*/
    private Vector2 positionResume = new Vector2(0.5f, 0.859375f);
    /// <summary>
    /// These start as fractions of the screen, and the constructor overwrites them in place with
    /// the pixel top-left corner that centres each texture. With a 1024x768 screen, coefficient 1
    /// and a 200-pixel-wide menu button, positionMenu.x becomes 512 - 100 = 412 and its y starts
    /// from 768 * 0.3125 = 240.
    /// </summary>
    private Vector2 positionMenu = new Vector2(0.5f, 0.3125f);
    private Vector2 positionRestart = new Vector2(0.5f, 0.515625f);
    /// <summary>
    /// Pixel offset used both for the banana count text and for the banana icon placed beside it.
    /// </summary>
    private Vector2 positionBananeRelativeTexte = new Vector2(10f, -5f);
    private Vector2 positionSignPause = new Vector2(0.5f, 0.1171875f);

    private StateGame _stateGame;
    private GUIStyle m_styleLabelBack;
    private GUIStyle m_styleLabelFrontWhite;
    private GUIStyle m_styleLabelFrontRed;

    /// <summary>
    /// The cached strings are kept so that their lengths can be compared, since a change in digit
    /// count decides whether a text gets resized and moved.
    /// </summary>
    private string m_banane="0";
    private string m_score = string.Empty;
    private string m_distance=string.Empty;
    private Rect _rectNuage;

    private MasterClient m_masterClient;

    /// <summary>
    /// Set to false on iPhone and Android, where it selects the LOW texture folder, the 36-point
    /// fonts and the pad client used on restart.
    /// </summary>
    private bool isPC=true;
	
	private Ratio m_ratio;

    /// <summary>
    /// Both players' score objects are read, and the HUD shows their combined bananas and bonus and
    /// the larger of their two distances.
    /// </summary>
    private ScorePlayer1 m_scorePlayer1;
    private ScorePlayer1 m_scorePlayer2;


	/// <summary>
	/// Each banner animation owns its texture and base rectangle. reset restarts it and Display
	/// draws it, and displayGUI calls Display only during Layout and Repaint.
	/// </summary>
	private AnimGUITime animGUILeftsGO;
    private AnimGUITime animGUISpeedingUp0;
    private AnimGUITime animGUISpeedingUp1;
    private AnimGUITime animGUISpeedingUp2;
    private AnimGUITime animGUISpeedingUp3;
    private AnimGUITime animGUI2D;
	private Texture texture2D;
    private Texture textureLetsGO;
    private Texture textureSpeedingUp;
    private Texture textureSpeedingUp1;
    private Texture textureSpeedingUp2;
    private Texture textureSpeedingUp3;
	private Texture textureNuage;
	private MenuLoadingLevel _menuLoadingLevel;
	/// <summary>
	/// Seconds since loading finished, because displayGUI holds it at 0 while the level is still
	/// loading.
	/// </summary>
	private float currentTime;

	private bool displaySpeedingUp=false;
	private float currentTimeSpeedingUp;

    private bool display2D = false;
	private float currentTime2D;

	private GameObject gameObjectPositionNuage;
	private Transform transformNuage;

    /// <summary>
    /// -1 never equals a real count, so the first refresh always rewrites these texts. For bananas,
    /// -1 also marks that first refresh.
    /// </summary>
    private float lastDistance=-1;
    private float lastScore = -1;
    private float lastBanane = -1;

	/// <summary>
	/// One-shot flag so that the cloud tween starts only once for each displayAnim2D call.
	/// </summary>
	private bool initMoveTo=false;

    /// <summary>
    /// Starts at 0, so the life text is first written when the life count differs from 0. Until
    /// then it keeps its initial text "0".
    /// </summary>
    private int oldNbLife;
    private string oldNbLifeSz = string.Empty;

    /// <summary>
    /// Starts equal to timeMaxToUpdateInfo, so the very first UpdateInfo call refreshes the texts
    /// at once instead of waiting ten calls.
    /// </summary>
    private int timeToUpdateInfo = 10;

	/// <summary>
	/// Chooses the speeding-up banner: 0 to 2 come from beginZone51 at random, and 3 comes from
	/// DisplaySpeedingUp.
	/// </summary>
	private int idChoiceTexteAfter2D=0;

	private float timeCurrentDisplayWelcome;
	private bool displayWelcome=false;

	private GameObject objTransformWelcome;
	private Transform transformWelcome;
	private Texture textureWelcome;
	private Rect _rectWelcome;

	/// <summary>
	/// One-shot flag so the welcome banner's exit tween starts only once for each ressucite call.
	/// </summary>
	private bool animWelcomeMade=false;

    private Rect rectDisplayItem;

    private ItemsCurrent instanceItemsCurrent;


    /// <summary>
    /// Blink state of the item icon, and the time in seconds into its 2-second blink cycle.
    /// </summary>
    private bool isClignoteItem=false;
    private float timeCurrentClignote=0;

    /// <summary>
    /// Non-null while an achievement banner is on screen. displayGUI takes the next one only when
    /// this is null, so banners show one at a time.
    /// </summary>
    private Achievment _currentAchievmentSuccess;

    private Texture textureAchievmentDone;
    private Rect rectAchievment;

    /// <summary>
    /// Banner phases: while timeCurrentDIsplay is 0 the banner slides in, while it is above 0 the
    /// banner holds, and once retourAchievment is set the banner slides out.
    /// </summary>
    private bool retourAchievment=false;
    private float timeCurrentDIsplay;

    private GUIStyle m_styleLabelBackAchievment;
    private GUIStyle m_styleLabelFrontWhiteAchievment;
    private GUIStyle m_styleDescAchievment;

    /// <summary>
    /// Size of the achievement title in the back style; its height spaces the description under the
    /// title.
    /// </summary>
    private Vector2 sizetextTitle;

    private bool isTuto=false;

    private Vector2 oldSizeVectorLife;
    
    private Rect rectNbLife;
    private Rect rectDisplayNbBanane;
    private Rect rectDisplayImgBanane;
    private Rect rectNbScore;
    private Rect rectNbDistance;

    private Rect rectDisplayFeuille;

    /// <summary>
    /// Toolkit sprites. Their hidden flag shows or hides them, and their position uses negative y
    /// for distance below the top edge.
    /// </summary>
    private UIStateSprite myButtonPause;
    private UIStateSprite myButtonLife;
    private UIStateSprite myButtonBanane;
    private UIStateSprite myButtonDeltaplane;
    private UIStateSprite myButtonMagnet;
    private UIStateSprite myButtonStar;

    /// <summary>
    /// Static, so they are shared by every GUILevel and built only on the first construction; later
    /// levels reuse the same objects.
    /// </summary>
    private static UIText uitextBack;
    private static UIText uitextFront;

    /// <summary>
    /// Each value comes as a pair: a white front copy and a black back copy placed a few pixels
    /// away from it. Both copies always get the same text.
    /// </summary>
    private UITextInstance uiInstValDist;
    private UITextInstance uiInstValScore;

    private UITextInstance uiInstValDistBack;
    private UITextInstance uiInstValScoreBack;
    private UITextInstance uiInstValNbBanane;
    private UITextInstance uiInstValNbBananeBack;
    private UITextInstance uiInstValLife;
    private UITextInstance uiInstValLifeBack;
    private Rect rectAchievmentLocal;
    /// <summary>
    /// Screen rectangle of the pause button taken from its sprite, public so other code can test
    /// clicks against it.
    /// </summary>
    public Rect rectPause;

    /// <summary>
    /// Its displayGUI flag decides whether the Let's Go banner is drawn.
    /// </summary>
    private DataLevel _refLevel;



    /// <summary>
    /// Needs the scene to contain GameObjectLoading and the two UIHolder text objects, plus
    /// GameObjectClientPad on mobile. GameObject.Find returns null for a missing object, and the
    /// GetComponent call on that null then throws.
    /// </summary>
    public GUILevel(bool tuto, DataLevel refLevel){
        _refLevel = refLevel;
        isTuto = tuto;
        instanceItemsCurrent = ItemsCurrent.Instance;

		// Empty objects used only as tween targets, for the cloud strip and the welcome banner.
		gameObjectPositionNuage=new GameObject("transformNuage");
		transformNuage=gameObjectPositionNuage.transform;

		objTransformWelcome=new GameObject("transformWelcome");
		transformWelcome=objTransformWelcome.transform;
	
		_menuLoadingLevel=GameObject.Find("GameObjectLoading").GetComponent<MenuLoadingLevel>();

        m_ratio = Ratio.Instance;

        m_scorePlayer1 = ScorePlayer1.InstanceP1;

        m_scorePlayer2 = ScorePlayer1.InstanceP2;


		// Folder prefix for every texture path below: HIGH on desktop and LOW on phones.
		string szFolderImgGUI="HIGH";

		if(Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android) {
			szFolderImgGUI="LOW";
		    isPC=false;
		    m_masterClient=GameObject.Find("GameObjectClientPad").GetComponent<MasterClient>();
		}
        bool useSmallButton=false;
        myButtonPause = UIButtonMgr.Instance.getStateSprite("Boutton_Pause.png", 10, 10, false, out useSmallButton);

        // Built from the sprite's own position and size, so it follows wherever the button manager
        // placed the sprite.
        rectPause=new Rect(myButtonPause.position.x,myButtonPause.position.y,myButtonPause.width,myButtonPause.height);


        myButtonLife = UIButtonMgr.Instance.getStateSprite("HUD_Life.png", 0, 0, false, out useSmallButton);
        myButtonBanane = UIButtonMgr.Instance.getStateSprite("HUD_Banane.png", 0, 0, false, out useSmallButton);
        // The top-down distance is Screen.height - height - 20, so the icon's bottom sits 20
        // pixels above the screen's bottom edge. With a 768-pixel screen and a 64-pixel icon, y is
        // -684.
        myButtonLife.position = new Vector3(50f, -(Screen.height - myButtonLife.height - 20));
        myButtonDeltaplane = UIButtonMgr.Instance.getStateSprite("HUD_Deltaplane.png", 0, 0, true, out useSmallButton);
        myButtonMagnet = UIButtonMgr.Instance.getStateSprite("HUD_Magnet.png", 0, 0, true, out useSmallButton);
        myButtonStar = UIButtonMgr.Instance.getStateSprite("HUD_Star.png", 0, 0, true, out useSmallButton);


        TextureMgr refTextureMgr = TextureMgr.Instance;

        textureAchievmentDone = refTextureMgr.getTexture(szFolderImgGUI+"/ImgGUI/Background_Achievement_Done");
        // Centred horizontally, with y equal to minus its height, so the banner starts just above
        // the top edge until an achievement slides it in.
        rectAchievment = new Rect((Screen.width) * 0.5f - ((textureAchievmentDone.width*m_ratio.getCoeff()) * 0.5f), -textureAchievmentDone.height*m_ratio.getCoeff(), textureAchievmentDone.width * m_ratio.getCoeff(), textureAchievmentDone.height * m_ratio.getCoeff());
		m_texturePauseBG=refTextureMgr.getTexture(szFolderImgGUI+"/ImgGUI/Background_Filtre");

        m_textureFeuille = refTextureMgr.getTexture(szFolderImgGUI + "/ImgGUI/Background_Leaves");
        m_textureImgPause=refTextureMgr.getTexture(szFolderImgGUI+"/ImgGUI/Sign_Pause");
        m_textureResume=refTextureMgr.getTexture(szFolderImgGUI+"/ImgGUI/Boutton_Resume");
        m_textureMenu=refTextureMgr.getTexture(szFolderImgGUI+"/ImgGUI/Boutton_Menu");
        m_textureRestart=refTextureMgr.getTexture(szFolderImgGUI+"/ImgGUI/Boutton_Restart");

        textureLetsGO=refTextureMgr.getTexture(szFolderImgGUI+"/ImgGUI/HUD_LetsGo");

        textureSpeedingUp = refTextureMgr.getTexture(szFolderImgGUI + "/ImgGUI/HUD_AllRight");
        textureSpeedingUp1 = refTextureMgr.getTexture(szFolderImgGUI + "/ImgGUI/HUD_OhYeah");
        textureSpeedingUp2 = refTextureMgr.getTexture(szFolderImgGUI + "/ImgGUI/HUD_WellDone");
        textureSpeedingUp3 = refTextureMgr.getTexture(szFolderImgGUI + "/ImgGUI/HUD_SpeedingUp");

		texture2D=refTextureMgr.getTexture(szFolderImgGUI+"/ImgGUI/HUD_2D");

		textureNuage=refTextureMgr.getTexture(szFolderImgGUI+"/ImgGUI/HUD_Clouds");
        
		textureWelcome=refTextureMgr.getTexture(szFolderImgGUI+"/ImgGUI/HUD_WelcomeBack");

        // The three item icons share one spot near the bottom-right corner, inset by 5% of the
        // screen width and height. UpdateInfo shows at most one of them at a time.
        Vector3 vecPosDef = new Vector3(Screen.width - myButtonStar.width - ((Screen.width) * 0.05f), -Screen.height + ((Screen.height) * 0.05f) + myButtonStar.height);
        myButtonDeltaplane.position = vecPosDef;
        myButtonMagnet.position = vecPosDef;
        myButtonStar.position = vecPosDef;

		float widthTexture=textureWelcome.width*m_ratio.getCoeff();
        float heightTexture = textureWelcome.height * m_ratio.getCoeff();
        // y equal to Screen.height puts the welcome banner just below the bottom edge, where
        // ressucite starts its upward tween.
        _rectWelcome = new Rect((Screen.width * 0.5f) - (widthTexture * 0.5f), Screen.height, widthTexture, heightTexture);

        // Parked far to the right of the screen. displayAnim2D sets the real start position before
        // the strip is drawn.
        _rectNuage = new Rect(3100f, Screen.height*0.5f, textureNuage.width*m_ratio.getCoeff(), textureNuage.height*m_ratio.getCoeff());
		
		// Centred horizontally at 15% of the screen height, with size scaled by the coefficient. A
		// 400-pixel texture at coefficient 0.5 gives width 200 and x = Screen.width / 2 - 100.
		animGUILeftsGO=new AnimGUITime(textureLetsGO,new Rect(Screen.width/2-textureLetsGO.width*m_ratio.getCoeff()/2,Screen.height*0.15f,textureLetsGO.width*m_ratio.getCoeff(),textureLetsGO.height*m_ratio.getCoeff()));

		//(float scaleTo, float scaleFrom, float timeToWait)
		// first anim
		animGUILeftsGO.addStructAnim(new StructAnimGUI(4.0f,0.4f,0.5f));
		//second anim
		animGUILeftsGO.addStructAnim(new StructAnimGUI(1.0f,1.0f,timeToPlay2D));
		//third anim
		animGUILeftsGO.addStructAnim(new StructAnimGUI(1.0f,1.0f,1.5f));
		//fourth anim
		animGUILeftsGO.addStructAnim(new StructAnimGUI(0.4f,0.4f,0.0f));

		// Two null entries come before the two real steps, so in this second list the real steps
		// sit at positions three and four, matching the third and fourth steps added above.
		animGUILeftsGO.addStructAnim2(null);
		animGUILeftsGO.addStructAnim2(null);

		animGUILeftsGO.addStructAnim2(new StructAnimGUI(1.0f,0.4f,1.5f));
		animGUILeftsGO.addStructAnim2(new StructAnimGUI(3.0f,0.0f,0.0f));

        //Speeding Up 0
        animGUISpeedingUp0 = new AnimGUITime(textureSpeedingUp, new Rect(Screen.width / 2 - textureSpeedingUp.width * m_ratio.getCoeff() / 2, Screen.height * 0.15f, textureSpeedingUp.width * m_ratio.getCoeff(), textureSpeedingUp.height * m_ratio.getCoeff()));

        //(float scaleTo, float scaleFrom, float timeToWait)
        // first anim
        animGUISpeedingUp0.addStructAnim(new StructAnimGUI(4.0f, 0.4f, 0.5f));
        //second anim
        animGUISpeedingUp0.addStructAnim(new StructAnimGUI(1.0f, 1.0f, timeToPlay2D));
        //third anim
        animGUISpeedingUp0.addStructAnim(new StructAnimGUI(1.0f, 1.0f, 1.5f));
        //fourth anim
        animGUISpeedingUp0.addStructAnim(new StructAnimGUI(0.4f, 0.4f, 0.0f));

        // Same step lists and timings as the Let's Go banner, with only the texture changed; the
        // other speeding-up banners and the 2D banner repeat this setup.
        animGUISpeedingUp0.addStructAnim2(null);
        animGUISpeedingUp0.addStructAnim2(null);

        animGUISpeedingUp0.addStructAnim2(new StructAnimGUI(1.0f, 0.4f, 1.5f));
        animGUISpeedingUp0.addStructAnim2(new StructAnimGUI(3.0f, 0.0f, 0.0f));

        //Speeding Up 1
        animGUISpeedingUp1 = new AnimGUITime(textureSpeedingUp1, new Rect(Screen.width / 2 - textureSpeedingUp1.width * m_ratio.getCoeff() / 2, Screen.height * 0.15f, textureSpeedingUp1.width * m_ratio.getCoeff(), textureSpeedingUp1.height * m_ratio.getCoeff()));

        //(float scaleTo, float scaleFrom, float timeToWait)
        // first anim
        animGUISpeedingUp1.addStructAnim(new StructAnimGUI(4.0f, 0.4f, 0.5f));
        //second anim
        animGUISpeedingUp1.addStructAnim(new StructAnimGUI(1.0f, 1.0f, timeToPlay2D));
        //third anim
        animGUISpeedingUp1.addStructAnim(new StructAnimGUI(1.0f, 1.0f, 1.5f));
        //fourth anim
        animGUISpeedingUp1.addStructAnim(new StructAnimGUI(0.4f, 0.4f, 0.0f));

        animGUISpeedingUp1.addStructAnim2(null);
        animGUISpeedingUp1.addStructAnim2(null);

        animGUISpeedingUp1.addStructAnim2(new StructAnimGUI(1.0f, 0.4f, 1.5f));
        animGUISpeedingUp1.addStructAnim2(new StructAnimGUI(3.0f, 0.0f, 0.0f));

        //Speeding Up 2
        animGUISpeedingUp2 = new AnimGUITime(textureSpeedingUp2, new Rect(Screen.width / 2 - textureSpeedingUp2.width * m_ratio.getCoeff() / 2, Screen.height * 0.15f, textureSpeedingUp2.width * m_ratio.getCoeff(), textureSpeedingUp2.height * m_ratio.getCoeff()));

        //(float scaleTo, float scaleFrom, float timeToWait)
        // first anim
        animGUISpeedingUp2.addStructAnim(new StructAnimGUI(4.0f, 0.4f, 0.5f));
        //second anim
        animGUISpeedingUp2.addStructAnim(new StructAnimGUI(1.0f, 1.0f, timeToPlay2D));
        //third anim
        animGUISpeedingUp2.addStructAnim(new StructAnimGUI(1.0f, 1.0f, 1.5f));
        //fourth anim
        animGUISpeedingUp2.addStructAnim(new StructAnimGUI(0.4f, 0.4f, 0.0f));

        animGUISpeedingUp2.addStructAnim2(null);
        animGUISpeedingUp2.addStructAnim2(null);

        animGUISpeedingUp2.addStructAnim2(new StructAnimGUI(1.0f, 0.4f, 1.5f));
        animGUISpeedingUp2.addStructAnim2(new StructAnimGUI(3.0f, 0.0f, 0.0f));

        //Speeding Up 3
        animGUISpeedingUp3 = new AnimGUITime(textureSpeedingUp3, new Rect(Screen.width / 2 - textureSpeedingUp3.width * m_ratio.getCoeff() / 2, Screen.height * 0.15f, textureSpeedingUp3.width * m_ratio.getCoeff(), textureSpeedingUp3.height * m_ratio.getCoeff()));

        //(float scaleTo, float scaleFrom, float timeToWait)
        // first anim
        animGUISpeedingUp3.addStructAnim(new StructAnimGUI(4.0f, 0.4f, 0.5f));
        //second anim
        animGUISpeedingUp3.addStructAnim(new StructAnimGUI(1.0f, 1.0f, timeToPlay2D));
        //third anim
        animGUISpeedingUp3.addStructAnim(new StructAnimGUI(1.0f, 1.0f, 1.5f));
        //fourth anim
        animGUISpeedingUp3.addStructAnim(new StructAnimGUI(0.4f, 0.4f, 0.0f));

        animGUISpeedingUp3.addStructAnim2(null);
        animGUISpeedingUp3.addStructAnim2(null);

        animGUISpeedingUp3.addStructAnim2(new StructAnimGUI(1.0f, 0.4f, 1.5f));
        animGUISpeedingUp3.addStructAnim2(new StructAnimGUI(3.0f, 0.0f, 0.0f));

		//2D
		animGUI2D=new AnimGUITime(texture2D,new Rect(Screen.width/2-texture2D.width*m_ratio.getCoeff()/2,Screen.height*0.15f,texture2D.width*m_ratio.getCoeff(),texture2D.height*m_ratio.getCoeff()));

		//(float scaleTo, float scaleFrom, float timeToWait)
		// first anim
		animGUI2D.addStructAnim(new StructAnimGUI(4.0f,0.4f,0.5f));
		//second anim
		animGUI2D.addStructAnim(new StructAnimGUI(1.0f,1.0f,timeToPlay2D));
		//third anim
		animGUI2D.addStructAnim(new StructAnimGUI(1.0f,1.0f,1.5f));
		//fourth anim
		animGUI2D.addStructAnim(new StructAnimGUI(0.4f,0.4f,0.0f));

		animGUI2D.addStructAnim2(null);
		animGUI2D.addStructAnim2(null);

		animGUI2D.addStructAnim2(new StructAnimGUI(1.0f,0.4f,1.5f));
		animGUI2D.addStructAnim2(new StructAnimGUI(3.0f,0.0f,0.0f));

		// Shared game state, used for pause, menu, restart and queued achievements.
		_stateGame=RefStateGame.Instance.getRefStateGame();

        // Converts the fractions into pixels and subtracts half the scaled texture size, which
        // turns a centre point into a top-left corner.
        positionSignPause.x = Screen.width * positionSignPause.x - m_textureImgPause.width * m_ratio.getCoeff() / 2;
        positionSignPause.y = Screen.height * positionSignPause.y - m_textureImgPause.height * m_ratio.getCoeff() / 2;

        positionRestart.x = Screen.width * positionRestart.x - m_textureRestart.width * m_ratio.getCoeff() / 2;
        positionRestart.y = Screen.height * positionRestart.y - m_textureRestart.height * m_ratio.getCoeff() / 2;

        positionMenu.x = Screen.width * positionMenu.x - m_textureMenu.width * m_ratio.getCoeff() / 2;
        positionMenu.y = Screen.height * positionMenu.y - m_textureMenu.height * m_ratio.getCoeff() / 2;

        positionResume.x = Screen.width * positionResume.x - m_textureResume.width * m_ratio.getCoeff() / 2;
        positionResume.y = Screen.height * positionResume.y - m_textureResume.height * m_ratio.getCoeff() / 2;
        
        // The pause filter covers the whole screen.
        rectDisplayBackgroundPause = new Rect(0, 0, Screen.width, Screen.height);
        
        rectDisplaySignPause=new Rect(positionSignPause.x,positionSignPause.y,m_textureImgPause.width*m_ratio.getCoeff(),m_textureImgPause.height*m_ratio.getCoeff());

        rectDisplayResume = new Rect(positionResume.x, positionResume.y, m_textureResume.width * m_ratio.getCoeff(), m_textureResume.height * m_ratio.getCoeff());
        rectDisplayMenu = new Rect(positionMenu.x, positionMenu.y, m_textureMenu.width * m_ratio.getCoeff(), m_textureMenu.height * m_ratio.getCoeff());
        rectDisplayRestart = new Rect(positionRestart.x, positionRestart.y, m_textureRestart.width * m_ratio.getCoeff(), m_textureRestart.height * m_ratio.getCoeff());

        bool forceFontBig = false;

		m_styleLabelBack=new GUIStyle();
        // On desktop the 48-point HUD fonts are loaded, and on phones the 36-point ones.
        if (isPC || forceFontBig)
        {
            m_styleLabelBack.font = Resources.Load("Font/SMR_Font_BACK_48") as Font;
        }
        else
        {
            m_styleLabelBack.font = Resources.Load("Font/SMR_Font_BACK_36") as Font;
        }

		m_styleLabelBack.normal.textColor=Color.black;
		m_styleLabelBack.alignment=TextAnchor.UpperLeft;

		m_styleLabelFrontWhite=new GUIStyle();
        if (isPC || forceFontBig)
        {
            m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_48") as Font;
        }
        else
        {
            m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_36") as Font;
        }
		m_styleLabelFrontWhite.normal.textColor=Color.white;
		m_styleLabelFrontWhite.alignment=TextAnchor.UpperLeft;

		m_styleLabelFrontRed=new GUIStyle();
        if (isPC || forceFontBig)
        {
            m_styleLabelFrontRed.font = Resources.Load("Font/SMR_Font_FRONT_48") as Font;
        }
        else
        {
            m_styleLabelFrontRed.font = Resources.Load("Font/SMR_Font_FRONT_36") as Font;
        }
		m_styleLabelFrontRed.normal.textColor=Color.red;
		m_styleLabelFrontRed.alignment=TextAnchor.UpperLeft;

        m_styleDescAchievment = new GUIStyle();
        // The description font is the other way round: 16 on phones and 32 on desktop.
        if (!isPC || forceFontBig)
        {
            m_styleDescAchievment.font = Resources.Load("Font/Harabara16") as Font;
        }
        else
        {
            m_styleDescAchievment.font = Resources.Load("Font/Harabara32") as Font;
        }
        m_styleDescAchievment.normal.textColor = Color.black;
        m_styleDescAchievment.alignment = TextAnchor.UpperCenter;

		m_styleLabelBackAchievment=new GUIStyle();
        m_styleLabelBackAchievment.font = FontUtil.getFontBack(isPC, m_ratio);
		m_styleLabelBackAchievment.normal.textColor=Color.black;
		m_styleLabelBackAchievment.alignment=TextAnchor.UpperCenter;

		m_styleLabelFrontWhiteAchievment=new GUIStyle();
        m_styleLabelFrontWhiteAchievment.font = FontUtil.getFontFront(isPC, m_ratio);
		m_styleLabelFrontWhiteAchievment.normal.textColor=Color.white;
		m_styleLabelFrontWhiteAchievment.alignment=TextAnchor.UpperCenter;

        // A strip across the full width at the top of the screen, as tall as the scaled texture.
        rectDisplayFeuille = new Rect(0, 0, Screen.width, m_textureFeuille.height*m_ratio.getCoeff());
        
         
        // Both toolkits must exist under UIHolder. Back texts draw through the first one and front
        // texts through the second.
        UIToolkit tkFondNoir = GameObject.Find("UIHolder/GameObject - textBack").GetComponent<UIToolkit>();
        UIToolkit tkFondBlanc = GameObject.Find("UIHolder/GameObject - textFront").GetComponent<UIToolkit>();

        float fscale = 1.0f;
        // Built only when still null, because the field is static and survives from earlier
        // levels.
        if (uitextBack == null)
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
                uitextBack = new UIText(tkFondNoir, "SMR_BACK_48_FNT", "SMR_BACK_48_FNT_0.png");
            }else {
                uitextBack = new UIText(tkFondNoir, "SMR_BACK_48_FNT", "SMR_BACK_48_FNT_0.png");
            }
        }
        if(uitextFront == null) {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                uitextFront = new UIText(tkFondBlanc, "SMR_FONT_48_FNT", "SMR_FONT_48_FNT_0.png");
            }
            else
            {
                uitextFront = new UIText(tkFondBlanc, "SMR_FONT_48_FNT", "SMR_FONT_48_FNT_0.png");
            }
        }
        // Right-aligned by hand at roughly 21 pixels per character: "Distance" has 8 characters,
        // so xPos is Screen.width - 168.
        UITextInstance uiInstDistanceBack = UITextMgr.Instance.getText(uitextBack, "DistanceBack", szDistance, 0f, 0f, 2, Color.black, fscale);
        uiInstDistanceBack.yPos = 112;
        uiInstDistanceBack.xPos = Screen.width - szDistance.Length * 21;

        // The front label sits 8.5 pixels lower than its black back copy.
        UITextInstance uiInstDistanceFront = UITextMgr.Instance.getText(uitextFront, "DistanceFront", szDistance, 0f, 0f, 1, Color.red, fscale);
        uiInstDistanceFront.yPos = 120.5f;
        uiInstDistanceFront.xPos = Screen.width - szDistance.Length * 21;

        UITextInstance uiInstScoreBack = UITextMgr.Instance.getText(uitextBack, "ScoreBack", szScore, 0f, 0f, 2, Color.black, fscale);
        uiInstScoreBack.yPos = -7;
        // "Score" has 5 characters at 24 pixels each, so the label starts 120 pixels from the
        // right edge.
        uiInstScoreBack.xPos = Screen.width - szScore.Length * 24;

        UITextInstance uiInstScoreFront = UITextMgr.Instance.getText(uitextFront, "ScoreFront", szScore, 0f, 0f, 1, Color.red, fscale);
        uiInstScoreFront.yPos = 1.5f;
        uiInstScoreFront.xPos = Screen.width - szScore.Length * 24;


        uiInstValDist = UITextMgr.Instance.getText(uitextFront, "ValDistance", "0", 0f, 0f, 1, Color.white, fscale);
        uiInstValDist.alignMode = UITextAlignMode.Right;
        uiInstValDist.verticalAlignMode = UITextVerticalAlignMode.Top;
        // positionFromTopRight takes a fraction of the screen, so the pixel offset is divided by
        // the height. For a 40-pixel label on a 768-pixel screen, (120 + 40 - 15) / 768 is about
        // 0.189. The back copy below uses 21 and so sits 6 pixels higher.
        float fy1 = (120 + uiInstDistanceBack.height - 15f) / ((float)Screen.height);
        uiInstValDist.positionFromTopRight(fy1, 0.015f);

        uiInstValDistBack = UITextMgr.Instance.getText(uitextBack, "ValDistanceBack", "0", 0f, 0f, 2, Color.black, fscale);
        uiInstValDistBack.alignMode = UITextAlignMode.Right;
        uiInstValDistBack.verticalAlignMode = UITextVerticalAlignMode.Top;
        float fy2 = (120 + uiInstDistanceBack.height - 21f) / ((float)Screen.height);
        uiInstValDistBack.positionFromTopRight(fy2, 0.015f);

        uiInstValScore = UITextMgr.Instance.getText(uitextFront, "ValScore", "0", 0f, 0f, 1, Color.white, fscale);
        uiInstValScore.alignMode = UITextAlignMode.Right;
        uiInstValScore.verticalAlignMode = UITextVerticalAlignMode.Top;
        // The score value is anchored under the Score label in the same way, starting from its y
        // of -7.
        float fy3 = (-7 + uiInstScoreBack.height - 15f) / ((float)Screen.height);
        uiInstValScore.positionFromTopRight(fy3, 0.015f);

        uiInstValScoreBack = UITextMgr.Instance.getText(uitextBack, "ValScoreBack", "0", 0f, 0f, 2, Color.black, fscale);
        uiInstValScoreBack.alignMode = UITextAlignMode.Right;
        uiInstValScoreBack.verticalAlignMode = UITextVerticalAlignMode.Top;
        float fy4 = (-7 + uiInstScoreBack.height - 21f) / ((float)Screen.height);
        uiInstValScoreBack.positionFromTopRight(fy4, 0.015f);

        uiInstValNbBanane = UITextMgr.Instance.getText(uitextFront, "ValBanane", "0", 0f, 0f, 1, Color.white, fscale);
        uiInstValNbBanane.alignMode = UITextAlignMode.Left;
        uiInstValNbBanane.verticalAlignMode = UITextVerticalAlignMode.Top;
        // Places the banana count under the pause button. With the button at y 10 and 64 pixels
        // tall, the offset is 10 + 64 + 34 - 5 = 103 pixels from the top.
        float fy5 = (myButtonPause.position.y + myButtonPause.height + 34 + positionBananeRelativeTexte.y) / ((float)Screen.height);
        uiInstValNbBanane.positionFromTopLeft(fy5, 9f / ((float)Screen.width));

        uiInstValNbBananeBack = UITextMgr.Instance.getText(uitextBack, "ValBananeBack", "0", 0f, 0f, 2, Color.black, fscale);
        uiInstValNbBananeBack.alignMode = UITextAlignMode.Left;
        uiInstValNbBananeBack.verticalAlignMode = UITextVerticalAlignMode.Top;
        float fy6 = (myButtonPause.position.y + myButtonPause.height + 28 + positionBananeRelativeTexte.y) / ((float)Screen.height);
        uiInstValNbBananeBack.positionFromTopLeft(fy6, 9f / ((float)Screen.width));

        uiInstValLife = UITextMgr.Instance.getText(uitextFront, "ValLife", "0", 0f, 0f, 1, Color.white, fscale);
        uiInstValLife.alignMode = UITextAlignMode.Left;
        // The life count is anchored from the bottom-left, inside the height of the life icon.
        float fy7 = (myButtonLife.height - 28) / ((float)Screen.height);
        uiInstValLife.positionFromBottomLeft(fy7, 11f / ((float)Screen.width));

        uiInstValLifeBack = UITextMgr.Instance.getText(uitextBack, "ValLifeBack", "0", 0f, 0f, 1, Color.black, fscale);
        uiInstValLifeBack.alignMode = UITextAlignMode.Left;
        float fy8 = (myButtonLife.height - 38) / ((float)Screen.height);
        uiInstValLifeBack.positionFromBottomLeft(fy8, 11f / ((float)Screen.width));
        // The tutorial hides every counter, label and the life and banana icons. The item icons
        // stay under UpdateInfo's control.
        if(isTuto) {
            uiInstValLifeBack.hidden = true;
            uiInstValLife.hidden = true;
            uiInstValNbBanane.hidden = true;
            uiInstValNbBananeBack.hidden = true;
            uiInstValScoreBack.hidden = true;
            uiInstValScore.hidden = true;
            uiInstValDist.hidden = true;
            uiInstValDistBack.hidden = true;
            uiInstScoreBack.hidden = true;
            uiInstScoreFront.hidden = true;
            uiInstDistanceBack.hidden = true;
            uiInstDistanceFront.hidden = true;
            myButtonLife.hidden = true;
            myButtonBanane.hidden = true;
        }
        
    }

    

    /// <summary>
    /// Restarts the welcome-back banner. The transform starts at the bottom edge and tweens up by
    /// the banner's height in 0.5 s, and displayGUI copies its y into the rectangle each time it
    /// draws.
    /// </summary>
    public void ressucite()
    {
        animWelcomeMade = false;
        displayWelcome = true;
        timeCurrentDisplayWelcome = 0f;

        transformWelcome.position = new Vector3(_rectWelcome.x, Screen.height, 0);
        iTween.MoveTo(objTransformWelcome, iTween.Hash("y", Screen.height - _rectWelcome.height, "time", 0.5f, "easetype", "linear"));

    }

    /// <summary>
    /// Always picks the fourth banner, index 3. displayGUI shows it once currentTimeSpeedingUp
    /// passes timeToPlaySpeedingUp.
    /// </summary>
    public void DisplaySpeedingUp()
    {
        displaySpeedingUp = true;
        currentTimeSpeedingUp = 0;

        idChoiceTexteAfter2D = 3;
        animGUISpeedingUp3.reset();
        
    }

    /// <summary>
    /// Random.Range with integer bounds excludes the maximum, so the choice is 0, 1 or 2, and the
    /// matching banner is reset to its first step.
    /// </summary>
    public void beginZone51(){
        displaySpeedingUp=true;
        currentTimeSpeedingUp=0;
        
        idChoiceTexteAfter2D = Random.Range(0, 3);
        
        if (idChoiceTexteAfter2D == 0)
        {
            animGUISpeedingUp0.reset();
        }
        else if (idChoiceTexteAfter2D == 1)
        {
            animGUISpeedingUp1.reset();
        }
        else
        {
            animGUISpeedingUp2.reset();
        }

    }
    
	/// <summary>
	/// Starts the 2D banner and its cloud strip. The strip moves to x 1200, centred vertically, and
	/// displayGUI starts its tween once timeToPlay2D has passed.
	/// </summary>
	public void displayAnim2D(){
		display2D=true;
		currentTime2D=0;
		animGUI2D.reset();

		_rectNuage=new Rect(1200f, Screen.height*0.5f-(textureNuage.height*m_ratio.getCoeff())/2, textureNuage.width*m_ratio.getCoeff(), textureNuage.height*m_ratio.getCoeff());

		gameObjectPositionNuage.transform.position=new Vector3(1200,0,0);

		initMoveTo=true;
	}

    /// <summary>
    /// Puts the banner back above the screen and measures the title. The title rectangle is offset
    /// 40 pixels right and 4 down inside the banner.
    /// </summary>
    private void displayAchievment()
    {
        rectAchievment = new Rect((Screen.width) * 0.5f - ((textureAchievmentDone.width * m_ratio.getCoeff()) * 0.5f), -textureAchievmentDone.height * m_ratio.getCoeff(), textureAchievmentDone.width * m_ratio.getCoeff(), textureAchievmentDone.height * m_ratio.getCoeff());
        sizetextTitle = m_styleLabelBackAchievment.CalcSize(new GUIContent(_currentAchievmentSuccess.getTitle()));

        rectAchievmentLocal = new Rect(rectAchievment.x+40, rectAchievment.y+4, rectAchievment.width, sizetextTitle.y);
    }

    /// <summary>
    /// The item icon logic runs on every call, while the throttled part below updates texts only
    /// when the counter allows.
    /// </summary>
    public void UpdateInfo()
    {
        int idItem = instanceItemsCurrent.getFirstItemJ1();

        // When blinking switches on, the cycle restarts from the hidden phase.
        if (!isClignoteItem && instanceItemsCurrent.getClignoteItemJ1())
        {
            timeCurrentClignote = 0;
        }
        isClignoteItem = instanceItemsCurrent.getClignoteItemJ1();
        bool displayItem = true;
        // The blink cycle runs hidden from 0 to 0.5 s, shown to 1 s, hidden to 1.5 s and shown to
        // 2 s, then wraps to 0. On the wrap call displayItem stays true. The timer grows by
        // Time.deltaTime on each call.
        if (isClignoteItem)
        {
            if (timeCurrentClignote >= 0 && timeCurrentClignote < 0.5f)
            {
                displayItem = false;
            }
            else if (timeCurrentClignote >= 0.5f && timeCurrentClignote < 1)
            {
                displayItem = true;
            }
            else if (timeCurrentClignote >= 1.0f && timeCurrentClignote < 1.5)
            {
                displayItem = false;
            }
            else if (timeCurrentClignote >= 1.5f && timeCurrentClignote < 2.0f)
            {
                displayItem = true;
            }
            else
            {
                timeCurrentClignote = 0;
            }
            timeCurrentClignote += Time.deltaTime;
        }

        // Shows only the icon that matches the first item, and writes hidden only when it actually
        // changes.
        if (displayItem)
        {
            if (idItem == ItemsCurrent.STAR)
            {
                if (myButtonStar.hidden)
                {
                    myButtonStar.hidden = false;
                }
                if (!myButtonDeltaplane.hidden)
                {
                    myButtonDeltaplane.hidden = true;
                }
                if (!myButtonMagnet.hidden)
                {
                    myButtonMagnet.hidden = true;
                }
            }
            else if (idItem == ItemsCurrent.MAGNET)
            {
                if (myButtonMagnet.hidden)
                {
                    myButtonMagnet.hidden = false;
                }
                if (!myButtonDeltaplane.hidden)
                {
                    myButtonDeltaplane.hidden = true;
                }
                if (!myButtonStar.hidden)
                {
                    myButtonStar.hidden = true;
                }
            }
            else if (idItem == ItemsCurrent.DELTAPLANE)
            {
                if (myButtonDeltaplane.hidden)
                {
                    myButtonDeltaplane.hidden = false;
                }
                if (!myButtonMagnet.hidden)
                {
                    myButtonMagnet.hidden = true;
                }
                if (!myButtonStar.hidden)
                {
                    myButtonStar.hidden = true;
                }
            }
            else
            {
                // Any other item id hides all three icons.
                if (!myButtonDeltaplane.hidden)
                {
                    myButtonDeltaplane.hidden = true;
                }
                if (!myButtonStar.hidden)
                {
                    myButtonStar.hidden = true;
                }
                if (!myButtonMagnet.hidden)
                {
                    myButtonMagnet.hidden = true;
                }
            }
        }

        else
        {
            // In a hidden blink phase all three icons are hidden, whatever the item is.
            if (!myButtonDeltaplane.hidden)
            {
                myButtonDeltaplane.hidden = true;
            }
            if (!myButtonStar.hidden)
            {
                myButtonStar.hidden = true;
            }
            if (!myButtonMagnet.hidden)
            {
                myButtonMagnet.hidden = true;
            }
        }
        
		// The counter climbs from 0 to 10, returning early each time, and the following call
		// refreshes and resets it, so one call in eleven gets through.
		if(timeToUpdateInfo<timeMaxToUpdateInfo){
			timeToUpdateInfo++;
			return;
		}
		timeToUpdateInfo=0;

        // Uses the combined banana total of both players.
        if (lastBanane != (m_scorePlayer1.getNbBanane() + m_scorePlayer2.getNbBanane()))
        {
            bool isFirstTime=false;
            if (lastBanane == -1)
            {
                isFirstTime = true;
            }

            int oldlength = m_banane.Length;
            lastBanane = (m_scorePlayer1.getNbBanane() + m_scorePlayer2.getNbBanane());
            m_banane = lastBanane.ToString();
            // Full resizing is needed only when the digit count grows, as from 99 to 100, or on
            // the first refresh. The icon then moves to 10 + 15 * length + text width + 10, which
            // for 3 digits and a 60-pixel text is 125. When the count keeps or loses digits, only
            // the text changes and the icon stays where it is.
            if (m_banane.Length > oldlength || isFirstTime)
            {
                uiInstValNbBanane.text = m_banane;
                uiInstValNbBananeBack.text = m_banane;
                myButtonBanane.position = new Vector3(timeMaxToUpdateInfo + 15 * m_banane.Length + uiInstValNbBananeBack.width + positionBananeRelativeTexte.x, -myButtonPause.position.y - myButtonPause.height - 40 - positionBananeRelativeTexte.y);
            }
            else
            {
                uiInstValNbBanane.setTextNoUpdateSize(m_banane);
                uiInstValNbBananeBack.setTextNoUpdateSize(m_banane);
            }
        }

        // Score is bananas, plus ten times lastDistance, plus both bonuses, cast to int.
        // lastDistance still holds the value stored at the previous refresh, since distance is
        // updated below, and on the first refresh it is -1. For example, 12 bananas, distance 34
        // and bonus 50 give 402.
        int newValMedal = (int)((m_scorePlayer1.getNbBanane() + m_scorePlayer2.getNbBanane()) + (lastDistance * 10f) + (m_scorePlayer1.getBonus()+m_scorePlayer2.getBonus()));
		if (lastScore!=newValMedal) {
            bool update_scale = false;

			lastScore=newValMedal;
			int oldlength=m_score.Length;
			m_score=newValMedal.ToString();

            // The score moves left 28 pixels per digit, only when it gains a digit: 4 digits put
            // it at Screen.width - 112.
            if (oldlength < m_score.Length) {
                update_scale = true;
            }
            uiInstValScore.setTextNoUpdateSize(m_score);
            uiInstValScoreBack.setTextNoUpdateSize(m_score);
            if(update_scale) {
                uiInstValScore.xPos = Screen.width - m_score.Length * 28;
                uiInstValScoreBack.xPos = uiInstValScore.xPos;
            }
		}
        // Shows the larger of the two players' distances, positioned with the same per-digit rule
        // as the score.
        int currentDistance = System.Math.Max(m_scorePlayer1.getDistance(), m_scorePlayer2.getDistance());
        if(lastDistance != currentDistance)
        {
            bool update_scale = false;

			lastDistance=currentDistance;
			int oldlength=m_distance.Length;
			m_distance=currentDistance.ToString();

            if (oldlength < m_distance.Length)
            {
                update_scale = true;
            }
            uiInstValDistBack.setTextNoUpdateSize(m_distance);
            uiInstValDist.setTextNoUpdateSize(m_distance);
            if(update_scale) {
                uiInstValDist.xPos = Screen.width - m_distance.Length * 28;
                uiInstValDistBack.xPos = uiInstValDist.xPos;
            }
		}

        // Lives come from the static LifeMgr and are not tracked in the tutorial.
        if (isTuto == false) {
            if (oldNbLife != LifeMgr.getNbLife())
            {
                oldNbLife = LifeMgr.getNbLife();
                oldNbLifeSz = oldNbLife.ToString();

                uiInstValLife.text = oldNbLifeSz;
                uiInstValLifeBack.text = oldNbLifeSz;
            }
        }
	}

    /// <summary>
    /// Uses Event.current and GUI calls, so it must run inside Unity's GUI pass. While loading it
    /// returns early and holds currentTime at 0, so the Let's Go delay counts from the end of
    /// loading.
    /// </summary>
    public void displayGUI(){
		if(!_menuLoadingLevel.getIsLoaded()){
			currentTime=0;
			return;
		}

        // Layout and Repaint events draw the textures and advance every timer. Other events, such
        // as input, only test the pause buttons.
        bool isSkip = Event.current.type == EventType.Layout || Event.current.type == EventType.Repaint;
        if (_stateGame.getInPause())
        {
            if(isSkip) {
                // Draw order is filter, leaves strip and restart button, followed in the else
                // branch by resume, menu and pause sign, each one on top of the last.
                GUI.DrawTexture(rectDisplayBackgroundPause, m_texturePauseBG);
                GUI.DrawTexture(rectDisplayFeuille, m_textureFeuille);
                GUI.DrawTexture(rectDisplayRestart, m_textureRestart);
            }
            if (!isSkip) {
                // The buttons have no text and an empty style, so they draw nothing and act as
                // click areas over the textures drawn during Repaint.
                if(GUI.Button(rectDisplayResume,string.Empty,string.Empty))
                {
                    _stateGame.Pause();
                }
                if (GUI.Button(rectDisplayMenu, string.Empty, string.Empty))
                {
                    _stateGame.loadLevel("sceneMenu");
                }

                // On phones the restart also sends "ResetGame" through the pad client.
                // setResetShow(false) is called locally on desktop, or when that send returns
                // false.
                if (GUI.Button(rectDisplayRestart, string.Empty, string.Empty))
                {
                    _stateGame.restartCurrentLevel();
                    bool success = false;
                    if (!isPC)
                    {
                        success = m_masterClient.sendDataToServer("ResetGame");
                    }
                
                   
                    if (isPC || !success)
                    {
                        _stateGame.setResetShow(false);
                    }
                }
            }
            else {
                GUI.DrawTexture(rectDisplayResume, m_textureResume);
                GUI.DrawTexture(rectDisplayMenu, m_textureMenu);
                GUI.DrawTexture(rectDisplaySignPause, m_textureImgPause);
            }

        }
        else if(isSkip) {
            // Takes the next queued achievement only when none is showing, and never in the
            // tutorial.
            if (isTuto == false && _currentAchievmentSuccess == null)
            {
                _currentAchievmentSuccess = _stateGame.getAndRemoveAchievmentLevel();

                if (_currentAchievmentSuccess != null)
                {
                    displayAchievment();
                }
            }

            
            currentTime+=Time.deltaTime;
            // Let's Go appears 0.5 s after loading, and only when the level's displayGUI flag is
            // set.
            bool displayLEFTSGO = currentTime>timeToPlayLeftsGo;
            if(displayLEFTSGO && _refLevel.displayGUI) {
                animGUILeftsGO.Display();
            }

            // After a one-second delay the chosen banner is drawn. Index 2 picks the third banner,
            // and 3 or any other value picks the fourth.
            if(displaySpeedingUp)
            {
                currentTimeSpeedingUp += Time.deltaTime;
                if(currentTimeSpeedingUp > timeToPlaySpeedingUp)
                {
                    if (idChoiceTexteAfter2D == 0)
                    {
                        animGUISpeedingUp0.Display();
                    }
                    else if (idChoiceTexteAfter2D == 1)
                    {
                        animGUISpeedingUp1.Display();
                    }
                    else if (idChoiceTexteAfter2D == 2)
                    {
                        animGUISpeedingUp2.Display();
                    }
                    else
                    {
                        animGUISpeedingUp3.Display();
                    }
                    
                }
            }

            // The 2D sequence waits 1.2 s, then starts a 3-second linear tween from x 1200 to
            // -2500, about 1233 pixels per second, and ends once its timer passes 5.2 s.
            if(display2D){
                currentTime2D+=Time.deltaTime;
                if(currentTime2D>timeToPlay2D){
                    if(initMoveTo==true){
                        initMoveTo=false;
                        iTween. MoveTo(gameObjectPositionNuage, iTween.Hash("x", -2500, "delay", 0, "time", 3, "easetype", "linear"));
                    }

                    // The strip's rectangle follows the tweened transform's x each time it is
                    // drawn.
                    _rectNuage.x=transformNuage.position.x;
                    GUI.DrawTexture(_rectNuage,textureNuage);

                    animGUI2D.Display();

                    if(currentTime2D>5.2f){
                        display2D=false;
                    }
                }
                
            }

			// The exit tween starts after 2.75 s and lasts 0.5 s, so it ends at 3.25 s, before the
			// flag is cleared at 3.5 s.
			if(displayWelcome){
				timeCurrentDisplayWelcome+=Time.deltaTime;
				_rectWelcome.y=transformWelcome.position.y;
				GUI.DrawTexture(_rectWelcome,textureWelcome);
				
				if(animWelcomeMade==false && timeCurrentDisplayWelcome>3.5f-0.75f){
					animWelcomeMade=true;
					iTween.MoveTo(objTransformWelcome, iTween.Hash("y", Screen.height, "time", 0.5f, "easetype", "linear"));
				}

				if(timeCurrentDisplayWelcome>timeMaxDisplayWelcome){
					displayWelcome=false;
				}
			}

            // The banner slides down at 100 pixels per second until y reaches 0, holds for 3 s,
            // then slides up at the same speed until it is fully hidden, and is then cleared. A
            // 120-pixel banner takes 1.2 s to enter and 1.2 s to leave.
            if (_currentAchievmentSuccess != null)
            {
                GUI.DrawTexture(rectAchievment, textureAchievmentDone);
                // The title follows the sliding banner. It is drawn twice in the same rectangle,
                // black and then white, and the description sits one title height plus 10 pixels
                // below.
                rectAchievmentLocal.y = rectAchievment.y + 4;
                GUI.Label(rectAchievmentLocal, _currentAchievmentSuccess.getTitle(), m_styleLabelBackAchievment);
                GUI.Label(rectAchievmentLocal, _currentAchievmentSuccess.getTitle(), m_styleLabelFrontWhiteAchievment);
                GUI.Label(new Rect(rectAchievment.x + 40, rectAchievment.y + 4 + sizetextTitle.y + 10, rectAchievment.width, sizetextTitle.y), _currentAchievmentSuccess.getDesc(), m_styleDescAchievment);


                if (retourAchievment)
                {
                    // Once the banner is fully above the screen it is clamped there and the state
                    // goes back to idle, so the next achievement can be taken.
                    rectAchievment.y -= Time.deltaTime * 100;
                    if (rectAchievment.y < -rectAchievment.height)
                    {
                        rectAchievment.y = -rectAchievment.height;
                        _currentAchievmentSuccess = null;
                        retourAchievment = false;
                        timeCurrentDIsplay = 0;
                    }
                }
                else if (timeCurrentDIsplay > 0)
                {
                    timeCurrentDIsplay += Time.deltaTime;
                    if (timeCurrentDIsplay > 3)
                    {
                        retourAchievment = true;
                    }
                }
                else if (!retourAchievment && timeCurrentDIsplay == 0)
                {
                    // When y reaches 0 it is clamped there, and timeCurrentDIsplay becomes
                    // positive, which starts the 3-second hold.
                    rectAchievment.y += Time.deltaTime * 100;
                    if (rectAchievment.y > 0f)
                    {
                        rectAchievment.y = 0f;
                        timeCurrentDIsplay += Time.deltaTime;
                    }
                }
            }
            
        }
    }

}
