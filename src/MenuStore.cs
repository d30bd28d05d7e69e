/*
 * Runs the store screen. Start loads the GUI textures, turns screen-fraction positions into pixel
 * rects, places the store set and camera, and builds an ItemMgr, which spawns every item model at
 * once. Update spins the item at indiceCurrent; while moveItem is set, it slides the outgoing and
 * incoming items along z until the incoming one reaches the origin. OnGUI handles the arrows,
 * back, select and buy. A scene change chosen there is only flagged, then carried out on a later
 * Layout or Repaint pass, after which OnGUI stops drawing.
 */
using UnityEngine;

public class MenuStore : MonoBehaviour
{
    /// <summary>
    /// This is the z distance an incoming item starts from. At the 10 units per second used in
    /// Update, the slide to the origin takes about one second.
    /// </summary>
    private float xDeplaceObj = 10.0f;
    /// <summary>
    /// This index into itemMgr picks the item shown and spun at the origin. The arrows change it,
    /// and the info panel and buy button read it.
    /// </summary>
    private int indiceCurrent = 0;
    private Ratio m_ratio;
    private DisplayNbBanane _displayNbBanane;
    private float speedRotate = 30.0f;
    /// <summary>
    /// It starts at 270 to match the Y rotation every Item is built with, so the spin does not jump
    /// on the first frame.
    /// </summary>
    private float angleModel = 270.0f;
    /// <summary>
    /// Start sets these to "LOW" and false without any condition. So every later isPC test in this
    /// class takes the mobile branch.
    /// </summary>
    private string prefixe = "HIGH";
    private bool isPC = true;
    // GUI
    private Texture m_textureStore = null;
    private Rect m_rectStore;
    private Texture m_textureArrowLeft;
    private Rect m_rectArrowLeft;
    private Texture m_textureArrowRight;
    private Rect m_rectArrowRight;
    private Texture m_textureInfoObj;
    private Texture m_textureInfoObjPrice;
    private Rect m_rectInfoObj;
    private Texture m_textureSignInfoObj;
    private Rect m_rectSignInfoObj;
    /// <summary>
    /// Each of these vectors is the centre of a GUI element, given as fractions of the screen width
    /// and height. Start rewrites each one in place into a pixel top-left corner, so the conversion
    /// must happen only once.
    /// </summary>
    private Vector2 m_positionSignStore = new Vector2(0.5f, 0.109375f);
    private Vector2 m_positionArrowLeft = new Vector2(0.16667f, 0.28125f);
    private Vector2 m_positionArrowRight = new Vector2(0.8333f, 0.28125f);
    private Vector2 m_positionInfoObj = new Vector2(0.5f, 0.921875f);
    private Vector2 m_positionSignInfoObj = new Vector2(0.5f, 0.921875f);
    // GUI STYLE
    private GUIStyle m_styleLabelBack;
    private GUIStyle m_styleLabelFrontWhite;
    private GUIStyle m_styleHarabara;

    // MASTER CLIENT
    private MasterClient m_masterClient;

    // STATE GAME
    private StateGame _stateGame;

    // DeplaceObjet
    private bool moveItem = false;
    /// <summary>
    /// toLeft picks the slide direction. idDeplace is the item leaving the centre, and it moves
    /// along with the incoming one until that one stops.
    /// </summary>
    private bool toLeft = false;
    private int idDeplace = 0;

    // BackGround 3D
    private ScriptFondMenu3D _scriptFondMenu3D;

    // DisplayButton Back
    private DisplayBtBack _dBtBack;

    // Buttons
    private GUIButton buttonFlecheLeft;
    private GUIButton buttonFlecheRight;

    // ILemMgr
    private ItemMgr itemMgr;

    // ITEM
    private GUIButton buttonBuy;
    private Texture textureNoEnoughBanane;
    private Rect rectNoEnoughBanane;
    /// <summary>
    /// The no-bananas popup stays up until a tap, or until more than maxTimeDisplayNoEnough seconds
    /// of Repaint time have passed.
    /// </summary>
    private bool displayNoEnough = false;
    private float timeCurrentDisplayNoEnough = 0.0f;
    private float maxTimeDisplayNoEnough = 5.0f;

    // NeedMoreCoins
    private Texture textureNeedMoreCoins;
    private Rect rectNeedMoreCoins;
    private GUIButton btMoreCoins;

    // Just Juky or Jukette?
    private bool displayJustJukyJukette = false;

    // Load scene
    private string sceneToLoad;
    /// <summary>
    /// loadScene defers a chosen scene change to the next Layout or Repaint pass of OnGUI.
    /// noDisplayGUI then makes OnGUI return at once for the rest of this screen.
    /// </summary>
    private bool loadScene = false;
    private bool noDisplayGUI = false;

    // Use this for initialization
    void Start()
    {
        m_ratio = Ratio.Instance;
        GameObject.Find("GameObjectTransformCamera/Main Camera").GetComponent<SoundMgr>().PlayMusicMenu();
        _displayNbBanane = DisplayNbBanane.Instance;

        _stateGame = RefStateGame.Instance.getRefStateGame();
        TextureMgr textureMgr = TextureMgr.Instance;
        prefixe = "LOW";
        isPC = false;

        // MASTER CLIENT
        m_masterClient = GameObject.Find("GameObjectClientPad").GetComponent<MasterClient>();

        // GUI
        m_textureStore = textureMgr.getTexture(prefixe + "/ImgGUI/Sign_Store");


        textureNeedMoreCoins = textureMgr.getTexture(prefixe + "/ImgGUI/Boutton_NeedMoreCoins");
        // The button is centred at 87.5 percent of the width and about 83.6 percent of the height.
        // Its size is the texture size times the ratio coefficient.
        rectNeedMoreCoins = new Rect((0.875f * Screen.width) - textureNeedMoreCoins.width * m_ratio.getCoeff() * 0.5f,
                                        (0.8359375f * Screen.height) - textureNeedMoreCoins.height * m_ratio.getCoeff() * 0.5f,
                                        textureNeedMoreCoins.width * m_ratio.getCoeff(),
                                        textureNeedMoreCoins.height * m_ratio.getCoeff());

        textureNoEnoughBanane = textureMgr.getTexture(prefixe + "/ImgGUI/Sign_PopUp_NoBz");
        // The popup is centred on the screen by taking half its scaled size off the screen
        // midpoint.
        rectNoEnoughBanane = new Rect((Screen.width * 0.5f) - textureNoEnoughBanane.width * m_ratio.getCoeff() * 0.5f,
                                        (Screen.height * 0.5f) - textureNoEnoughBanane.height * m_ratio.getCoeff() * 0.5f,
                                        textureNoEnoughBanane.width * m_ratio.getCoeff(),
                                        textureNoEnoughBanane.height * m_ratio.getCoeff());

        m_textureArrowLeft = textureMgr.getTexture(prefixe + "/ImgGUI/Boutton_Arrow");
        m_textureArrowRight = textureMgr.getTexture(prefixe + "/ImgGUI/Boutton_Arrow_2");
        m_textureInfoObj = textureMgr.getTexture(prefixe + "/ImgGUI/Boutton_ItemInfo");
        m_textureInfoObjPrice = textureMgr.getTexture(prefixe + "/ImgGUI/Boutton_ItemPrice");
        m_textureSignInfoObj = textureMgr.getTexture(prefixe + "/ImgGUI/Sign_ItemInfo");
        // Centre minus half the scaled size gives the corner. For example, width 1024, fraction
        // 0.5, a texture 512 wide and coefficient 1 give 512 - 256 = 256.
        m_positionSignStore.x = Screen.width * m_positionSignStore.x - m_textureStore.width * m_ratio.getCoeff() / 2.0f;
        m_positionSignStore.y = Screen.height * m_positionSignStore.y - m_textureStore.height * m_ratio.getCoeff() / 2.0f;
        m_positionInfoObj.x = Screen.width * m_positionInfoObj.x - m_textureInfoObj.width * m_ratio.getCoeff() / 2.0f;
        m_positionInfoObj.y = Screen.height * m_positionInfoObj.y - m_textureInfoObj.height * m_ratio.getCoeff() / 2.0f;
        m_positionSignInfoObj.x = Screen.width * m_positionSignInfoObj.x - m_textureSignInfoObj.width * m_ratio.getCoeff() / 2.0f;
        m_positionSignInfoObj.y = Screen.height * m_positionSignInfoObj.y - m_textureSignInfoObj.height * m_ratio.getCoeff() / 2.0f;
        m_positionArrowLeft.x = Screen.width * m_positionArrowLeft.x - m_textureArrowLeft.width * m_ratio.getCoeff() / 2.0f;
        m_positionArrowLeft.y = Screen.height * m_positionArrowLeft.y - m_textureArrowLeft.height * m_ratio.getCoeff() / 2.0f;
        m_positionArrowRight.x = Screen.width * m_positionArrowRight.x - m_textureArrowRight.width * m_ratio.getCoeff() / 2.0f;
        m_positionArrowRight.y = Screen.height * m_positionArrowRight.y - m_textureArrowRight.height * m_ratio.getCoeff() / 2.0f;

        // The rect sizes use the same coefficient as the offsets, so each texture ends up centred
        // on its fraction point.
        m_rectStore = new Rect(m_positionSignStore.x, m_positionSignStore.y, m_textureStore.width * m_ratio.getCoeff(), m_textureStore.height * m_ratio.getCoeff());
        m_rectInfoObj = new Rect(m_positionInfoObj.x, m_positionInfoObj.y, m_textureInfoObj.width * m_ratio.getCoeff(), m_textureInfoObj.height * m_ratio.getCoeff());
        m_rectSignInfoObj = new Rect(m_positionSignInfoObj.x, m_positionSignInfoObj.y, m_textureSignInfoObj.width * m_ratio.getCoeff(), m_textureSignInfoObj.height * m_ratio.getCoeff());
        m_rectArrowLeft = new Rect(m_positionArrowLeft.x, m_positionArrowLeft.y, m_textureArrowLeft.width * m_ratio.getCoeff(), m_textureArrowLeft.height * m_ratio.getCoeff());
        m_rectArrowRight = new Rect(m_positionArrowRight.x, m_positionArrowRight.y, m_textureArrowRight.width * m_ratio.getCoeff(), m_textureArrowRight.height * m_ratio.getCoeff());

        // Set camera
        GameObject cameraGO = GameObject.Find("GameObjectTransformCamera/Main Camera");
        cameraGO.GetComponent<ScriptCamera>().Reset();

        // Set background
        _scriptFondMenu3D = new ScriptFondMenu3D(true);
        _scriptFondMenu3D.activateCamera();
        // Places the store set behind the items with the same 20 degree pitch and 270 degree yaw
        // that activateCamera gives the camera.
        GameObject obj = (GameObject)Instantiate(Resources.Load("Store/STORE", typeof(GameObject)));
        obj.transform.position = new Vector3(-1.85f, 0.63f, 0);
        obj.transform.rotation = Quaternion.Euler(new Vector3(20.0f, 270.0f, 0.0f));
        obj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

        Camera camera = cameraGO.GetComponent<Camera>();
        // This replaces only the position set by activateCamera, lowering y from 2.39 to 2.14. The
        // 20 degree pitch stays.
        camera.transform.position = new Vector3(3.77f, 2.14f, 0.0f);

        // NEW ITEM MANAGER !!!!
        itemMgr = new ItemMgr();

        // Button back
        _dBtBack = new DisplayBtBack();

        m_styleLabelBack = new GUIStyle();
        m_styleHarabara = new GUIStyle();
        m_styleHarabara.alignment = TextAnchor.MiddleCenter;
        m_styleLabelBack.font = FontUtil.getFontBack(isPC, m_ratio);
        m_styleHarabara.font = FontUtil.getFontPCMobile(isPC, "Font/Harabara32", "Font/Harabara16");
        m_styleLabelBack.normal.textColor = Color.black;
        m_styleLabelBack.alignment = TextAnchor.MiddleCenter;
        m_styleLabelFrontWhite = new GUIStyle();
        m_styleLabelFrontWhite.font = FontUtil.getFontFront(isPC, m_ratio);
        m_styleLabelFrontWhite.normal.textColor = Color.white;
        m_styleLabelFrontWhite.alignment = TextAnchor.MiddleCenter;

        // GUIButton init
        buttonFlecheLeft = new GUIButton(null, m_textureArrowLeft, m_rectArrowLeft, isPC, m_masterClient, _stateGame);
        buttonFlecheRight = new GUIButton(null, m_textureArrowRight, m_rectArrowRight, isPC, m_masterClient, _stateGame);

        // MORE COINS
        btMoreCoins = new GUIButton("sceneMenuBuyCoins", textureNeedMoreCoins, rectNeedMoreCoins, isPC, m_masterClient, _stateGame);
        // Makes the coins menu return to this scene.
        MenuBuyCoins.sceneBack = "sceneStore";
        
        // Just Juky / Jukette?
        displayJustJukyJukette = !DataPlayer.Instance.oneItemIsBought();
    }

    void Update()
    {
        // Animation model rotation
        angleModel += Time.deltaTime * speedRotate;
        // Only the current item spins, at 30 degrees per second, so one turn takes 12 seconds.
        // angleModel grows without a limit, and Euler accepts any angle.
        itemMgr.getItemTransform(indiceCurrent).rotation = Quaternion.Euler(new Vector3(0.0f, angleModel, 0.0f));

        // Animation moveToLeft
        if (moveItem)
        {
            // The left arrow placed the incoming item at z +10. Both items move toward negative z
            // at 10 units per second, scaled by frame time: the outgoing one leaves 0 and the
            // incoming one approaches it.
            if (toLeft)
            {
                itemMgr.getItemTransform(idDeplace).position = new Vector3(itemMgr.getItemTransform(idDeplace).position.x,
                                                                            itemMgr.getItemTransform(idDeplace).position.y,
                                                                            itemMgr.getItemTransform(idDeplace).position.z - 10.0f * Time.deltaTime);

                itemMgr.getItemTransform(indiceCurrent).position = new Vector3(itemMgr.getItemTransform(indiceCurrent).position.x,
                                                                                itemMgr.getItemTransform(indiceCurrent).position.y,
                                                                                itemMgr.getItemTransform(indiceCurrent).position.z - 10.0f * Time.deltaTime);

                // Any overshoot in the last frame is snapped to the origin. The outgoing item
                // stops wherever it is then, near z -10.
                if (itemMgr.getItemTransform(indiceCurrent).position.z <= 0.0f)
                {
                    itemMgr.getItemTransform(indiceCurrent).position = Vector3.zero;
                    moveItem = false;
                }
            }
            else
            {
                // This mirrors the left slide. The incoming item starts at z -10 and both move
                // toward positive z until it reaches 0.
                itemMgr.getItemTransform(idDeplace).position = new Vector3(itemMgr.getItemTransform(idDeplace).position.x,
                                                                            itemMgr.getItemTransform(idDeplace).position.y, 
                                                                            itemMgr.getItemTransform(idDeplace).position.z + 10.0f * Time.deltaTime);

                itemMgr.getItemTransform(indiceCurrent).position = new Vector3(itemMgr.getItemTransform(indiceCurrent).position.x,
                                                                                itemMgr.getItemTransform(indiceCurrent).position.y, 
                                                                                itemMgr.getItemTransform(indiceCurrent).position.z + 10.0f * Time.deltaTime);

                if (itemMgr.getItemTransform(indiceCurrent).position.z >= 0.0f)
                {
                    itemMgr.getItemTransform(indiceCurrent).position = Vector3.zero;
                    moveItem = false;
                }
            }
        }
    }

    void OnGUI()
    {
        // Despite its name, isRepaint is true only for events other than Repaint and Layout. So
        // the !isRepaint blocks run during the Layout and Repaint passes.
        bool isRepaint = Event.current.type != EventType.Repaint && Event.current.type != EventType.Layout;

        if (noDisplayGUI)
            return;

        if (!isRepaint)
        {
            // Just display the LeaveGUI ==> AFTER LOADING SCENE!!!
            if (loadScene)
            {
                bool resultLoadScene = false;
                if (!isPC)
                {
                    // The scene name is first sent to the server. The scene loads locally when
                    // that send returns false, and always on PC.
                    resultLoadScene = m_masterClient.sendDataToServer(sceneToLoad);
                }

                if (!resultLoadScene || isPC)
                {
                    _stateGame.loadLevel(sceneToLoad);
                }

                // All GUI stops from here on, so the load cannot run twice.
                noDisplayGUI = true;

                return;
            }

            // The leaves draw first, so the store sign sits over them.
            _scriptFondMenu3D.displayGUILeaves();
            GUI.DrawTexture(m_rectStore, m_textureStore);
        }

        // Display fleche left
        if ((buttonFlecheLeft.display(true)) && (!moveItem))
        {
            moveItem = true;
            toLeft = true;
            idDeplace = indiceCurrent;

            // With nothing bought yet, only Juky at index 0 and Laika at index 11 are offered.
            // Either arrow swaps 0 with 11, and any other index goes to 0.
            if (displayJustJukyJukette)
            {
                // Inverse
                if (indiceCurrent == 0)
                {
                    indiceCurrent = 11;
                }
                else
                {
                    indiceCurrent = 0;
                }
            }
            else
            {
                // Iterate normal
                indiceCurrent--;
                // From 0 this wraps to the last index, which is 15 with the sixteen items.
                if (indiceCurrent < 0)
                {
                    indiceCurrent = itemMgr.getCountItem() - 1;
                }
            }

            // The incoming item starts at z +10; Update slides it to 0.
            itemMgr.getItemTransform(indiceCurrent).position = new Vector3(0.0f, 0.0f, this.xDeplaceObj);
        }

        // Display fleche right
        if ((buttonFlecheRight.display(true)) && (!moveItem))
        {
            moveItem = true;
            toLeft = false;
            idDeplace = indiceCurrent;

            if (displayJustJukyJukette)
            {
                // Inverse
                if (indiceCurrent == 0)
                {
                    indiceCurrent = 11;
                }
                else
                {
                    indiceCurrent = 0;
                }
            }
            else
            {
                // Iterate normal
                indiceCurrent++;
                if (indiceCurrent >= itemMgr.getCountItem())
                {
                    indiceCurrent = 0;
                }
            }

            // Here the incoming item starts at z -10, the mirror of the left arrow.
            itemMgr.getItemTransform(indiceCurrent).position = new Vector3(0.0f, 0.0f, -this.xDeplaceObj);
        }

        // Button BACK
        if (_dBtBack.display() || (Input.GetKeyDown(KeyCode.Escape) && Event.current.type == EventType.Repaint))
        {
            bool resultLoadScene = false;
            if (!isPC)
            {
                resultLoadScene = m_masterClient.sendDataToServer("sceneMenu");
            }

            if (!resultLoadScene || isPC)
            {
                _stateGame.loadLevel("sceneMenu");
            }

            return;
        }

        if (!isRepaint)
        {
            // Display background info
            GUI.DrawTexture(m_rectSignInfoObj, m_textureSignInfoObj);

            // Display button info
            if (itemMgr.getItem(indiceCurrent).getIsBought())
            {
                // A bought item shows the plain info button; an unbought one shows the price
                // background.
                GUI.DrawTexture(m_rectInfoObj, m_textureInfoObj);
            }
            else
            {
                GUI.DrawTexture(m_rectInfoObj, m_textureInfoObjPrice);
            }
        }

        // Display infochar
        float yOffset = m_rectSignInfoObj.y + (0.12f * m_rectSignInfoObj.height);
        // The title sits 12 percent and the description 25 percent down the info sign. The labels
        // span the full screen width with centred alignment, so the text centres horizontally.
        string strInfoChar = itemMgr.getItem(indiceCurrent).getTitle();
        float heightLabelStr = m_styleLabelBack.CalcSize(new GUIContent(strInfoChar)).y;
        GUI.Label(new Rect(0.0f, yOffset, Screen.width, heightLabelStr), strInfoChar, m_styleLabelBack);
        // The title is drawn twice in the same rect, first in the black back style and then in the
        // white front style, so the white text lies over the black.
        GUI.Label(new Rect(0.0f, yOffset, Screen.width, heightLabelStr), strInfoChar, m_styleLabelFrontWhite);
        string strBack = itemMgr.getItem(indiceCurrent).getDescription();
        heightLabelStr = m_styleHarabara.CalcSize(new GUIContent(strBack)).y;
        yOffset = m_rectSignInfoObj.y + (0.25f * m_rectSignInfoObj.height);
        GUI.Label(new Rect(0.0f, yOffset, Screen.width, heightLabelStr), strBack, m_styleHarabara);

        string str;
        bool displayText = false;
        bool touchButton = false;
        // A bought perso item reads "Select" and can be clicked. A bought non-perso item reads
        // "Bought" and cannot. An unbought item shows its price and acts as a buy button.
        if (itemMgr.getItem(indiceCurrent).getIsBought())
        {
            if (itemMgr.getItem(indiceCurrent).getIsPerso())
            {
                str = "Select";
                displayText = true;
            }
            else
            {
                str = "Bought";
            }
        }
        else
        {
            touchButton = true;
            str = itemMgr.getItem(indiceCurrent).getPrice();
        }
        heightLabelStr = m_styleLabelFrontWhite.CalcSize(new GUIContent(str)).y;
        yOffset = m_rectInfoObj.y + (0.35f * m_rectInfoObj.height);
        // "Select" is centred on the full width, while "Bought" and prices are shifted 10 pixels
        // to the left.
        if (str == "Select")
        {
            GUI.Label(new Rect(0.0f, yOffset, Screen.width, heightLabelStr), str, m_styleLabelFrontWhite);
        }
        else
        {
            GUI.Label(new Rect(-10.0f, yOffset, Screen.width - 10, heightLabelStr), str, m_styleLabelFrontWhite);
        }

        _displayNbBanane.displayGUI();

        if (displayText || touchButton)
        {
            // Display button BUY!  ou select!
            if (GUI.Button(m_rectInfoObj, string.Empty, (string.Empty)))
            {
                if (displayText && !touchButton)
                {
                    // Selecting picks the character by its title and queues the level menu, or
                    // level 0 while the tutorial is not done. The load happens on a later Layout
                    // or Repaint pass.
                    loadScene = true;
                    ChoixPlayer.PLAYER_1 = ChoixPlayer.titlePersoToID(itemMgr.getItem(indiceCurrent).getTitle());
                    sceneToLoad = "sceneMenuLevel";

                    // FirstRun!!!!!
                    if (!DataPlayer.Instance.getTutoIsDone())
                    {
                        // Launch scene0
                        sceneToLoad = "sceneLevel0";
                    }
                }

                if (touchButton)
                {
                    //Echarge juky ou jukette
                    Debug.Log("BUY!");
                    // For example, 1500 bananas buys Double Medals at 1500 and leaves 0. Against
                    // Triple Medals at 3000, the same 1500 shows the popup and resets its timer
                    // instead.
                    if (DataPlayer.Instance.getNbBanane() < itemMgr.getItem(indiceCurrent).getPriceInt())
                    {
                        displayNoEnough = true;
                        timeCurrentDisplayNoEnough = 0.0f;
                        Debug.Log("Pas assez de banane!");
                    }
                    else
                    {
                        // Passing true saves the purchase in DataPlayer under indiceCurrent,
                        // before the bananas are taken.
                        itemMgr.getItem(indiceCurrent).setIsBought(true, true, indiceCurrent);

                        // The first purchase also picks that item as the player and loads a scene.
                        // It is the level menu, or level 0 when the tutorial is not done.
                        if (displayJustJukyJukette)
                        {
                            ChoixPlayer.PLAYER_1 = ChoixPlayer.titlePersoToID(itemMgr.getItem(indiceCurrent).getTitle());
                            loadScene = true;
                            sceneToLoad = "sceneMenuLevel";
                            
                            // FirstRun!!!!!
                            if (!DataPlayer.Instance.getTutoIsDone())
                            {
                                // Launch scene0
                                sceneToLoad = "sceneLevel0";
                            }
                        }
                        
                        // The price is taken even when a scene load has been queued, because that
                        // load runs only on a later pass.
                        DataPlayer.Instance.decrBanane(itemMgr.getItem(indiceCurrent).getPriceInt());
                    }
                }
            }
        }

        // Display no enough banane
        if (displayNoEnough)
        {
            // A tap anywhere on this full-screen button closes the popup.
            if(GUI.Button(new Rect(0.0f, 0.0f, Screen.width,Screen.height), string.Empty, (string.Empty)))
            {
                displayNoEnough = false;
            }

            GUI.DrawTexture(rectNoEnoughBanane, textureNoEnoughBanane);

            // Counted once per frame, on the Repaint event.
            if (Event.current.type == EventType.Repaint) timeCurrentDisplayNoEnough += Time.deltaTime;
            // Once the counted time passes 5 seconds, the popup closes even without a tap.
            if (timeCurrentDisplayNoEnough > maxTimeDisplayNoEnough)
            {
                displayNoEnough = false;
            }
        }

        if (!isPC)
        {
            // The button is shown only on mobile, and its result is not read here. It was built in
            // Start with the coin-store scene name.
            btMoreCoins.display(true);
        }
    }
}
