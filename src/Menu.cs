using UnityEngine;

public class Menu : MonoBehaviour
{
    private bool isPC = true;

    // Background texture
    private Texture m_textureMenuBG;
    private Rect rectDisplayBG;

    // Button disconnect texture
    private Texture m_textureDisconnect;

    // Button PadHost texture
    private Texture m_texturePad;

    // Display bouton play texture
    private Texture m_texturePlay;
    // Display bouton Option texture
    private Texture m_textureOptions;
    // Display bouton Store texture
    private Texture m_textureStore;

    // Bouton 2 players in connected
    private Texture m_texture2Players;
    private Texture m_texture2PlayerCo;

    // Coeff for positionning images
    private Vector2 m_positionBtPlay = new Vector2(0.8333333f, 0.90625f);
    private Vector2 m_positionBtPad = new Vector2(0.8333333f, 0.2578125f);
    private Vector2 m_positionBtOptions = new Vector2(0.8333333f, 0.4375f);
    private Vector2 m_positionBtStore = new Vector2(0.8333333f, 0.625f);
    private Vector2 m_positionBtDisconnect = new Vector2(0.8333333f, 0.15625f);

    // Button play
    private Rect rectDisplayPlay;
    // Button Pad host
    private Rect rectDisplayPad;
    // Button options
    private Rect rectDisplayOptions;
    // Button store
    private Rect rectDisplayStore;

    // Time to have no input in current scene (avoid segmentation fault of adMob)
    private float timeMaxToInput = 0.3f;
    // State of the game
    private StateGame _stateGame;
    // Reference to the class ratio
    private Ratio m_ratio;

    // State of the client (have done the step of connection ? )
    private bool clientIsConnected;
    // Reference to the masterClient 
    private MasterClient m_masterClient;
    // Reference to the MasterServer
    private MasterServer m_masterServer;

    // Bouton play
    private GUIButton _buttonPlay;
    // Bouton store
    private GUIButton _buttonStore;
    // Bouton option
    private GUIButton _buttonOption;
    // Bouton PadHost
    private GUIButton _buttonPadHost;
    // Bouton disconnect
    private GUIButton _buttonDisconnect;

    // Texture black
    private Texture rectBlack;

    // Reference to display number of banana
    private DisplayNbBanane _displayNbBanane;

    // Screen
    private Rect rectAllScreen;

    // Time current to input
    private float timecurrentToInput;

    // Reference to display of add
    private DisplayAd _refDisplayAd;

    // Start this instance
    private void Start()
    {
        // Placement uses only the explicit Rects computed in Start, so the GUI layout phase is not
        // needed.
        useGUILayout = false;

        GameObject camObject = GameObject.Find("GameObjectTransformCamera/Main Camera");

        camObject.GetComponent<ScriptCamera>().Reset();
        camObject.GetComponent<SoundMgr>().PlayMusicMenu();

        // Recup ratio potitionning
        m_ratio = Ratio.Instance;

        float coeff = m_ratio.getCoeff();

        int screenWidth = Screen.width;
        int screenHeight = Screen.height;

        TextureMgr _refTextureMgr = TextureMgr.Instance;

        string prefixe = "HIGH";

        // prefixe and isPC are overwritten right after being set, so this menu always loads the
        // LOW textures and takes the non-PC path. Every check below that begins with isPC && stops
        // there without reading m_masterServer.
        prefixe = "LOW";
        isPC = false;

        m_masterClient = GameObject.Find("GameObjectClientPad").GetComponent<MasterClient>();

        // Clienet is connected 
        clientIsConnected = m_masterClient.ClientIsConnected();

        _refDisplayAd = this.GetComponent<DisplayAd>();

        rectBlack = _refTextureMgr.getTexture(prefixe + "/Textures/rect");

        m_textureMenuBG = _refTextureMgr.getTexture(prefixe + "/ImgGUI/Background_Menu");
        m_texturePlay = _refTextureMgr.getTexture(prefixe + "/ImgGUI/Boutton_Play");
        m_texturePad = _refTextureMgr.getTexture(prefixe + "/ImgGUI/Boutton_Pad");
        m_textureOptions = _refTextureMgr.getTexture(prefixe + "/ImgGUI/Boutton_Options");
        m_textureStore = _refTextureMgr.getTexture(prefixe + "/ImgGUI/Boutton_Store");

        m_texture2Players = _refTextureMgr.getTexture(prefixe + "/ImgGUI/Boutton_2Players");

        if (!isPC && clientIsConnected)
        {
            // The disconnect texture is loaded only when the client is connected. Otherwise it
            // stays null, the disconnect button falls back to rectDisplayPad, and OnGUI never
            // draws it.
            m_textureDisconnect = _refTextureMgr.getTexture(prefixe + "/ImgGUI/Boutton_Disconnect");

            // Each button position is stored as a fraction of the screen, then turned into a
            // top-left corner that centres the scaled texture on that point. For example, a 1280
            // px wide screen and a 200 px texture with coeff 1 give x = 1280 * 0.8333333 - 100 =
            // 966.67.
            m_positionBtDisconnect.x = screenWidth * m_positionBtDisconnect.x - m_textureDisconnect.width * m_ratio.getCoeff() * 0.5f;
            m_positionBtDisconnect.y = screenHeight * m_positionBtDisconnect.y - m_textureDisconnect.height * m_ratio.getCoeff() * 0.5f;
        }

        // compute position
        m_positionBtPlay.x = screenWidth * m_positionBtPlay.x - m_texturePlay.width * coeff * 0.5f;
        m_positionBtPlay.y = screenHeight * m_positionBtPlay.y - m_texturePlay.height * coeff * 0.5f;

        m_positionBtStore.x = screenWidth * m_positionBtStore.x - m_textureStore.width * coeff * 0.5f;
        m_positionBtStore.y = screenHeight * m_positionBtStore.y - m_textureStore.height * coeff * 0.5f;

        m_positionBtPad.x = screenWidth * m_positionBtPad.x - m_texturePad.width * coeff * 0.5f;
        m_positionBtPad.y = screenHeight * m_positionBtPad.y - m_texturePad.height * coeff * 0.5f;

        m_positionBtOptions.x = screenWidth * m_positionBtOptions.x - m_textureOptions.width * coeff * 0.5f;
        m_positionBtOptions.y = screenHeight * m_positionBtOptions.y - m_textureOptions.height * coeff * 0.5f;

        // Position Background 
        float coeffBg = 1.0f;

        // The background is scaled to match the screen width, keeping its aspect ratio, and then
        // centred vertically. Its height may therefore spill past the screen or leave bands, which
        // the black rect covers. For example, a 1024 px texture on a 2048 px screen gives coeffBg
        // 2.
        coeffBg = (float)screenWidth / (float)m_textureMenuBG.width;

        float widthImageScaled = m_textureMenuBG.width * coeffBg;
        float heightImageScaled = m_textureMenuBG.height * coeffBg;

        float x = screenWidth * 0.5f - widthImageScaled * 0.5f;
        float y = screenHeight * 0.5f - heightImageScaled * 0.5f;

        rectDisplayBG = new Rect(x, y, widthImageScaled, heightImageScaled);

        // Create rect display bt play
        rectDisplayPlay = new Rect(m_positionBtPlay.x, m_positionBtPlay.y, m_texturePlay.width * coeff, m_texturePlay.height * coeff);
        // Create rect display bt pad
        rectDisplayPad = new Rect(m_positionBtPad.x, m_positionBtPad.y, m_texturePad.width * coeff, m_texturePad.height * coeff);
        // Create rect display bt Options
        rectDisplayOptions = new Rect(m_positionBtOptions.x, m_positionBtOptions.y, m_textureOptions.width * coeff, m_textureOptions.height * coeff);
        // Rect display bt store
        rectDisplayStore = new Rect(m_positionBtStore.x, m_positionBtStore.y, m_textureStore.width * coeff, m_textureStore.height * coeff);

        // Recup state game
        _stateGame = RefStateGame.Instance.getRefStateGame();

        // Recup DisplayNbBanane instance
        _displayNbBanane = DisplayNbBanane.Instance;

        string sceneToLoad = "sceneMenuLevel";

        // Check if must display store or levels
        if ((isPC && !m_masterServer.hasClientConnected()) || (!isPC && !m_masterClient.hasIpServer()))
        {
            if (!DataPlayer.Instance.oneItemIsBought())
            {
                sceneToLoad = "sceneStore";
            }
            else if (!DataPlayer.Instance.getTutoIsDone())
            {
                sceneToLoad = "sceneLevel0";
            }
        }

        // Two-player state overrides every choice above.
        if (_stateGame.has2Player())
        {
            sceneToLoad = "sceneChoosePersoMulti";
        }

        // Create the bt play 
        _buttonPlay = new GUIButton(sceneToLoad, m_texturePlay, rectDisplayPlay, isPC, m_masterClient, _stateGame);
        // Create the bt store 
        _buttonStore = new GUIButton("sceneStore", m_textureStore, rectDisplayStore, isPC, m_masterClient, _stateGame);
        // Create the bt option
        _buttonOption = new GUIButton("sceneOption", m_textureOptions, rectDisplayOptions, isPC, m_masterClient, _stateGame);
        // Create the bt pad
        _buttonPadHost = new GUIButton(null, m_texturePad, rectDisplayPad, isPC, m_masterClient, _stateGame);
        // Create the bt disconnect
        _buttonDisconnect = new GUIButton(null, m_textureDisconnect, m_textureDisconnect == null ? rectDisplayPad : new Rect(m_positionBtDisconnect.x, m_positionBtDisconnect.y, m_textureDisconnect.width * coeff, m_textureDisconnect.height * coeff), isPC, m_masterClient, _stateGame);

        // Screen
        rectAllScreen = new Rect(0, 0, screenWidth, screenHeight);
    }

    private void OnGUI()
    {

        // Check if it's an input event
        bool isInput = Event.current.type != EventType.Layout &&  Event.current.type != EventType.Repaint ? true : false;

        // This is checked before the input delay, so Escape quits even while other input is
        // blocked.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        // Time input
        if (isInput && timecurrentToInput < timeMaxToInput)
        {
            return;
        }
        else if (timecurrentToInput < timeMaxToInput && Event.current.type == EventType.Repaint)
        {
            timecurrentToInput += Time.deltaTime;
        }

        // Check if add is displked
        if (isInput && _refDisplayAd != null && _refDisplayAd.getAdIsDisplayed())
        {
            _refDisplayAd.setAdNotDisplayed();
            return;
        }

        // Textures are drawn only on non-input events. Buttons are still run on every event so
        // they can detect clicks.
        if (!isInput)
        {
            GUI.color = Color.black;
            GUI.DrawTexture(rectAllScreen, rectBlack);
            GUI.color = Color.white;

            GUI.DrawTexture(rectDisplayBG, m_textureMenuBG);
        }

        // Display play button 
        _buttonPlay.display(true);

        // Display store
        if ((isPC && m_masterServer.getInfoClientByInd(0) == null) || (!isPC && !m_masterClient.hasIpServer()))
        {
            _buttonStore.display(true);
        }

        // Display option
        _buttonOption.display(true);

        // Display PAD host if PC
        if (isPC && m_masterServer.hasClientConnected())
        {
            // The pad button texture is reset on every pass, before the button is displayed, so it
            // follows the current server state.
            if (!m_masterServer.has2Joueur())
            {
                _buttonPadHost.setTexture(m_texture2Players);
            }
            else
            {
                _buttonPadHost.setTexture(m_texture2PlayerCo);
            }
        }
        else
        {
            _buttonPadHost.setTexture(m_texturePad);
        }

        // Display pad
        if (((!isPC && !m_masterClient.hasIpServer()) || isPC))
        {
            if (_buttonPadHost.display(true))
            {
                if (isPC)
                {
                    _stateGame.loadLevel("sceneDornezaPadHost");
                }
                else
                {
                    _stateGame.loadLevel("sceneChoiceServer");
                }
            }
        }

        if (clientIsConnected)
        {
            if (_buttonDisconnect.display(true))
            {
                // The client is disconnected before the menu is reloaded.
                m_masterClient.deconnexion();
                _stateGame.loadLevel("sceneMenu");
            }
        }

        // Display
        if (!isInput)
        {
            // The banana count is drawn last so it sits above the buttons.
            _displayNbBanane.displayGUI();
        }
    }
}
