/*
 * Shows an in-app purchase screen whose four buttons start Google Play purchases, and credits the
 * player only after a purchase has been consumed. Start loads textures, lays the buttons out,
 * subscribes handlers to the static GoogleIABManager events and initialises billing.
 * billingSupportedEvent queries the inventory, owned consumables are consumed, and
 * consumePurchaseSucceededEvent passes the product id to useItemAndroid, which updates DataPlayer.
 * OnGUI redraws every frame and, on the back button or Escape, removes the handlers, unbinds the
 * service and leaves for sceneBack. displayInApp, set from a web response in WaitForRequest,
 * chooses between the buttons and a "Coming soon" label.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MenuBuyCoins : MonoBehaviour
{
    /// <summary>
    /// Start sets this to false only on Android or iPhone, and only then fetches m_masterClient; on
    /// other platforms m_masterClient stays null and is passed to the buttons as null.
    /// </summary>
    private bool isPC = true;

    // Reference to the class ratio
    private Ratio m_ratio;

    // Reference to the masterClient 
    private MasterClient m_masterClient;

    // Background texture
    private Texture m_textureMenuBG;
    private Rect rectDisplayBG;

    // State of the game
    private StateGame _stateGame;

    // Texture black
    private Texture rectBlack;

    // Back button
    private DisplayBtBack _dBtBack;

    // Texture buy our software
    private string prefixe = "HIGH";
    private Texture textbuy10000;
    private Texture textbuy50000;
    private Texture textbuy150000;
    private Texture textbuyLevels;

    // Rect display buy
    private Rect rectbuy10000;
    private Rect rectbuy50000;
    private Rect rectbuy150000;
    private Rect rectbuyLevels;

    // Button in app purchase
    private GUIButton bt10000;
    private GUIButton bt50000;
    private GUIButton bt150000;
    private GUIButton btLevels;

    // Reference to display number of banana
    private DisplayNbBanane _displayNbBanane;

    // Boolean have display in app purchase
    bool displayInApp = true;

    /// <summary>
    /// Loaded only on mobile, so it stays null on PC and OnGUI skips drawing it.
    /// </summary>
    private Texture textureNoAd;
    private Rect rectTextureNoAd;

    // Scene to back
    public static string sceneBack = "sceneStore";

    /// <summary>
    /// Both styles draw the same text in the same rect: the back font first, then the white front
    /// font over it.
    /// </summary>
    private GUIStyle m_styleLabelBack;
    private GUIStyle m_styleLabelFrontWhite;

    // Request the db to know if to display inapp purchase
	IEnumerator WaitForRequest(WWW www)
	{
		// The coroutine pauses here until the request finishes; a body of exactly "0" hides the
		// purchases, any other body shows them, and any request error hides them.
		yield return www;

		// check for errors
		if (www.error == null)
		{
            if (www.text == "0")
            {
                displayInApp = false;
            }
            else
            {
                displayInApp = true;
            }

		} else {
			displayInApp = false;
		}

        // Styles are built only when the label is needed; until then OnGUI finds m_styleLabelBack
        // null and draws nothing in place of the buttons.
        if (!displayInApp)
        {
            m_styleLabelBack = new GUIStyle();
            m_styleLabelFrontWhite = new GUIStyle();

            m_styleLabelBack.font = Resources.Load("Font/SMR_Font_BACK_48") as Font;
            m_styleLabelFrontWhite.font = Resources.Load("Font/SMR_Font_FRONT_48") as Font;

            m_styleLabelFrontWhite.normal.textColor = Color.white;
            m_styleLabelFrontWhite.alignment = TextAnchor.MiddleCenter;
            m_styleLabelBack.alignment = TextAnchor.MiddleCenter;
        }
	}

    // Use this for initialization
    private void Start()
    {
        useGUILayout = false;

        // Multi platform
        m_ratio = Ratio.Instance;

        _stateGame = RefStateGame.Instance.getRefStateGame();

        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
        {
            prefixe = "LOW";
            isPC = false;
            m_masterClient = GameObject.Find("GameObjectClientPad").GetComponent<MasterClient>();
        }

        // Buttons show by default, so the screen is usable before any WaitForRequest response
        // arrives.
        displayInApp = true;

        float coeffBg = 1.0f;

        // Create texture
        TextureMgr _refTextureMgr = TextureMgr.Instance;

        // Field names differ from the assets they hold: textbuy10000 gets the Boutton_Buy_20000
        // texture and its button buys "bz20k".
        textbuy10000 = _refTextureMgr.getTexture(prefixe + "/ImgGUI/Boutton_Buy_20000");
        textbuy50000 = _refTextureMgr.getTexture(prefixe + "/ImgGUI/Boutton_Buy_50000");
        textbuy150000 = _refTextureMgr.getTexture(prefixe + "/ImgGUI/Boutton_Buy_150000");
        textbuyLevels = _refTextureMgr.getTexture(prefixe + "/ImgGUI/Boutton_Buy_UnlockLevels");

        // Create rect
        rectbuy10000 = new Rect(Screen.width * 0.5f - textbuy10000.width * m_ratio.getCoeff() * 0.5f,
            Screen.height * 0.1640625f - textbuy10000.height * m_ratio.getCoeff() * 0.5f, textbuy10000.width * m_ratio.getCoeff(), textbuy10000.height * m_ratio.getCoeff());
        // Each button is centred horizontally, and its centre sits at a fixed fraction of screen
        // height; e.g. height 768 with 0.3828125 gives a centre at 294, so a 200 px texture at
        // coeff 1 starts at y 194.
        rectbuy50000 = new Rect(Screen.width * 0.5f - textbuy50000.width * m_ratio.getCoeff() * 0.5f,
            Screen.height * 0.3828125f - textbuy50000.height * m_ratio.getCoeff() * 0.5f, textbuy50000.width * m_ratio.getCoeff(), textbuy50000.height * m_ratio.getCoeff());
        rectbuy150000 = new Rect(Screen.width * 0.5f - textbuy150000.width * m_ratio.getCoeff() * 0.5f,
            Screen.height * 0.6015625f - textbuy150000.height * m_ratio.getCoeff() * 0.5f, textbuy150000.width * m_ratio.getCoeff(), textbuy150000.height * m_ratio.getCoeff());
        rectbuyLevels = new Rect(Screen.width * 0.5f - textbuyLevels.width * m_ratio.getCoeff() * 0.5f,
            Screen.height * 0.8203125f - textbuyLevels.height * m_ratio.getCoeff() * 0.5f, textbuyLevels.width * m_ratio.getCoeff(), textbuyLevels.height * m_ratio.getCoeff());

        // Background texture
        m_textureMenuBG = _refTextureMgr.getTexture(prefixe + "/ImgGUI/Background_Menu_Landscape");
        rectBlack = _refTextureMgr.getTexture(prefixe + "/Textures/rect");

        // Coeff on this texture
        coeffBg = (float)Screen.width / (float)m_textureMenuBG.width;

        if (!isPC)
        {
            textureNoAd = _refTextureMgr.getTexture(prefixe + "/ImgGUI/Sign_PurchaseRemoveAd");
            // The sign's centre sits at 0.90625 of the screen width and 0.609375 of its height.
            rectTextureNoAd = new Rect(Screen.width * (0.6875f + 0.21875f) - textureNoAd.width * m_ratio.getCoeff() * 0.5f,
                Screen.height * 0.609375f - textureNoAd.height * m_ratio.getCoeff() * 0.5f, textureNoAd.width * m_ratio.getCoeff(), textureNoAd.height * m_ratio.getCoeff());
        }

        // The background is scaled to fill the width and centred vertically; e.g. a 1024x768
        // texture on a 1280x720 screen scales by 1.25 to 1280x960, so y = 360 - 480 = -120 and the
        // top and bottom are cut off.
        float widthBgTex = m_textureMenuBG.width * coeffBg;
        float heightBgTex = m_textureMenuBG.height * coeffBg;

        float xbgTex = Screen.width * 0.5f - widthBgTex * 0.5f;
        float ybgTex = Screen.height * 0.5f - heightBgTex * 0.5f;

        rectDisplayBG = new Rect(xbgTex, ybgTex, widthBgTex, heightBgTex);

        // Create display button
        _dBtBack = new DisplayBtBack();

        // Create the bt 10, 50 and 150 k
        bt10000 = new GUIButton(null, textbuy10000, rectbuy10000, isPC, m_masterClient, _stateGame);
        bt50000 = new GUIButton(null, textbuy50000, rectbuy50000, isPC, m_masterClient, _stateGame);
        bt150000 = new GUIButton(null, textbuy150000, rectbuy150000, isPC, m_masterClient, _stateGame);
        btLevels = new GUIButton(null, textbuyLevels, rectbuyLevels, isPC, m_masterClient, _stateGame);

        // Recup DisplayNbBanane instance
        _displayNbBanane = DisplayNbBanane.Instance;

        // INIT CODE
        this.gameObject.AddComponent<GoogleIABEventListener>();
        // Handlers are added on every Start and removed only in the back-button path of OnGUI.
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.purchaseFailedEvent += confirmationFailedEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
    }

    /// <summary>
    /// Maps a product id to its reward; an unknown id credits nothing but still reaches
    /// majAchievment.
    /// </summary>
    private void useItemAndroid(String itemID)
    {
        if (itemID == "bz150k")
        {
            DataPlayer.Instance.incrBanane(150000);
            DataPlayer.Instance.setHasBoughtRealMoney();
        } else if (itemID == "bz20k")
        {
            DataPlayer.Instance.incrBanane(20000);
            DataPlayer.Instance.setHasBoughtRealMoney();
        }
        else if (itemID == "bz50k")
        {
            DataPlayer.Instance.incrBanane(50000);
            DataPlayer.Instance.setHasBoughtRealMoney();
        }else if(itemID == "unlocklevels")
        {
            DataPlayer.Instance.setLevel2Unlocked();
            DataPlayer.Instance.setLevel3Unlocked();
            DataPlayer.Instance.setHasBoughtRealMoney();
        }

        DataPlayer.Instance.majAchievment();
    }

    private void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);
        // Consuming raises consumePurchaseSucceededEvent, and that handler grants the reward, so a
        // purchase is credited only once the consume succeeds.
        GoogleIAB.consumeProduct(purchase.productId);
    }

    private void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent!");
        // Results arrive in queryInventorySucceededEvent.
        GoogleIAB.queryInventory(new string[] { "bz20k", "bz50k", "bz150k", "unlocklevels"});
    }

    private void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
    }

    private void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);

        useItemAndroid(purchase.productId);
    }

    private void confirmationFailedEvent(string error)
    {
        Debug.Log("purchaseFailedEvent: " + error);
    }

    private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {

        Debug.Log("queryInventorySucceededEvent");
        if (purchases != null)
        {
            for (int i = 0; i < purchases.Count; i++)
            {

                // Consumables still owned are consumed, which credits them through the consume
                // path; "unlocklevels" is never consumed, so its unlocks are applied again on each
                // inventory query while it is owned.
                if (purchases[i].productId != "unlocklevels")
                {
                    GoogleIAB.consumeProduct(purchases[i].productId);
                }else
                {
                    useItemAndroid(purchases[i].productId);
                }
            }
        }
    }

    private void OnGUI()
    {
        // Texture black
        GUI.color = Color.black;
        // The full-screen black layer fills any area the background does not cover.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), rectBlack);
        GUI.color = Color.white;

        // Background + title
        GUI.DrawTexture(rectDisplayBG, m_textureMenuBG);

        if (!displayInApp)
        {
            // Label coming soon
            if (m_styleLabelBack != null)
            {
                GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Coming soon", m_styleLabelBack);
                GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Coming soon", m_styleLabelFrontWhite);
            }
        }
        else
        {
            bool isInput = true;

            // Button in app purchase
            if (isInput)
            {
                if (bt10000.display(true))
                {
                    GoogleIAB.purchaseProduct("bz20k");
                }

                if (bt50000.display(true))
                {
                    GoogleIAB.purchaseProduct("bz50k");
                }

                if (bt150000.display(true))
                {
                    GoogleIAB.purchaseProduct("bz150k");
                }

                // The unlock button is hidden once both level 2 and level 3 are unlocked.
                if (!DataPlayer.Instance.getLevel2IsUnlocked() || !DataPlayer.Instance.getLevel3IsUnlocked())
                {
                    if (btLevels.display(true))
                    {
                        GoogleIAB.purchaseProduct("unlocklevels");
                    }
                }
            }

            if (!isPC && textureNoAd != null)
            {
                GUI.DrawTexture(rectTextureNoAd, textureNoAd);
            }
        }

        // Check if push the button
        if (_dBtBack.display() || Input.GetKeyDown(KeyCode.Escape))
        {
            // The GoogleIABManager events are static, so unsubscribing stops this instance's
            // handlers from running after the scene changes.
            GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
            GoogleIABManager.purchaseFailedEvent -= confirmationFailedEvent;
            GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
            GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
            GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;

            Destroy(gameObject.GetComponent<GoogleIABManager>());

            GoogleIAB.unbindService();

            bool sendDataSucced = false;

            // On mobile the scene change is first sent to the server; the scene is loaded locally
            // only on PC or when that send returns false.
            if (!isPC)
            {
                sendDataSucced = m_masterClient.sendDataToServer(sceneBack);
            }

            if (!sendDataSucced || isPC)
            {
                _stateGame.loadLevel(sceneBack);
            }

            // Returning here skips the banana counter for this last frame.
            return;
        }
                
        // Display number of banana
        _displayNbBanane.displayGUI();
    }
}
