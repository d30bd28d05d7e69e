/*
 * Runs one playable character in a Unity scene: it builds its models, moves it up and down with
 * its own per-step gravity while airborne, tracks ground contact, and applies pickups, enemy hits,
 * deaths and respawns. Start loads models and references. FixedUpdate holds the character at its
 * base pose until the loading menu reports the level loaded, calls init once, and then applies
 * speedY and the Z lane slide. Collision callbacks fill listGameObjCollisionSol, and LateUpdate
 * turns that list and the jump step counter into setIsGround calls. Jump, attack and zone methods
 * reset the shared motion fields speedY, tempGravityMonte/Descente, usingGravity and nbJump.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Two instances can exist. A parent object named "player2" makes this the second player, which
/// changes its score instance, its lane alternation and whether it updates the ItemsCurrent HUD
/// (only player 1 does).
/// </summary>
public class Player : MonoBehaviour
{
    /// <summary>
    /// Local pose the character is pinned to while the level loads. Respawns are placed relative to
    /// positionBase, and its z is the lane target that FixedUpdate slides toward.
    /// </summary>
    public Vector3 positionBase;
    public Vector3 rotationBase;

    StateGame stateGame;

    /// <summary>
    /// Fetched in LateUpdate from the zone manager while it is still 0; it sets the X clamp to
    /// ±(nbCaseWMax − 0.5).
    /// </summary>
    int nbCaseWMax;
    bool canDoubleJump;
    /// <summary>
    /// 0 on the ground, 1 after a single jump, 2 after a double jump; written by StateJump,
    /// setIsGround and the stomp and respawn paths, and read by getCanDoubleJump and JumpInit.
    /// </summary>
    int nbJump;
    bool isInStar;
    float timeBeginStar;
    bool isInMagnet;
    float timeBeginMagnet;
    CollisionAimant collisionAimant;
    bool isInDeltaplane;
    float timeBeginDeltaplane;
    float speedY;
    /// <summary>
    /// Set by a respawn and cleared by StopVolDeltaplane; while it is true, the descending glide
    /// shows the angel model instead of the deltaplane model.
    /// </summary>
    bool justDead;
    bool isAttacking;
    float timeCurrentAttack;
    /// <summary>
    /// Raised by OnCollisionExit when the last ground surface is left, and cleared at the end of
    /// every LateUpdate, so the ungrounding is decided in that same LateUpdate.
    /// </summary>
    bool notGroundNextUpdate;
    /// <summary>
    /// Deferred landing: set when a ground contact arrives within two physics steps of a jump, and
    /// applied by LateUpdate once frameSinceSaut exceeds 2 while a surface is still listed.
    /// </summary>
    bool groundNextUpdate;
    Transform myTransform;
    Rigidbody myRigidbody;
    Animation componentAnimation;
    AnimationClip AnimRun;
    AnimationClip AnimJump;
    AnimationClip AnimDoubleJump;
    AnimationClip AnimTombe;
    AnimationClip AnimAttackJump;
    AnimationClip AnimAttackRun;
    float currentTimeTombe;
    bool displayTombe;
    int m_nbBanane;
    /// <summary>
    /// True from a 3D-to-2D zone change until the next isZone3D call; it suppresses the low-height
    /// 2D death checks in Update and ends the deltaplane outside level 3.
    /// </summary>
    bool isTransition3D2D;
    FxPlayer m_fxMgr;
    SoundMgr m_soundMgr;
    /// <summary>
    /// Resource folder prefix, "LOW" on Android and iPhone players and "HIGH" elsewhere, prepended
    /// to every Resources.Load path in Start and init.
    /// </summary>
    string prefixe;
    /// <summary>
    /// With two players, the characters swap front and back lanes at each entry into a 2D zone:
    /// player2 starts with frontNextTime2D true, and player 1 starts in front.
    /// </summary>
    bool frontNextTime2D;
    bool isFront;

    #region Variables JUMP
    bool isGround;
    bool alive = true;
    public float incrJumpByFrame = 5f;
    public float jumpInit = 7f;
    public int nbFrameToJumpMax = 23;
    /// <summary>
    /// Vertical speeds given to speedY, in units per physics step: forceRebond after stomping an
    /// enemy, forceRessortA/B/C for the three spring layers.
    /// </summary>
    public float forceRebond = 0.3f;
    public float forceRessortA = 0.6f;
    public float forceRessortB = 0.75f;
    public float forceRessortC = 0.9f;

    // Monkey Star
    float timeEndStarA = 4f;
    /// <summary>
    /// Durations in seconds for the three star tiers, chosen by stateStar; the magnet and
    /// deltaplane use the same 4/6/9 pattern.
    /// </summary>
    float timeEndStarB = 6f;
    float timeEndStarC = 9f;
    /// <summary>
    /// Tier 1, 2 or 3, set by collecting the A, B or C star layer; for example, a B star lasts
    /// timeEndStarB, 6 s.
    /// </summary>
    int stateStar = 1;

    // Monkey Magnet
    int stateMagnet = 1;
    /// <summary>
    /// Tier chosen by the A, B or C magnet layer, selecting one of these three durations.
    /// </summary>
    float timeEndMagnetA = 4f;
    float timeEndMagnetB = 6f;
    float timeEndMagnetC = 9f;

    // Monkey Deltaplane
    int stateDeltaplane = 1;
    /// <summary>
    /// Respawns and high 2D-to-3D transitions force deltaplane tier 3, which gives a 9 s glide.
    /// </summary>
    float timeEndDeltaplaneA = 4f;
    float timeEndDeltaplaneB = 6f;
    float timeEndDeltaplaneC = 9f;
    /// <summary>
    /// Floor for speedY during a deltaplane flight, so a glider falls at most 0.02 units per step,
    /// against −0.78 for a free fall.
    /// </summary>
    float speedDescenteMax = -0.02f;
    /// <summary>
    /// Starting decelerations copied into tempGravityMonte/tempGravityDescente at every jump,
    /// landing, spring, stomp and respawn. vitesseMinMonte floors the rising deceleration, and
    /// vitesseMaxDescente caps the falling one.
    /// </summary>
    public float gravityMonte = 0.03f;
    public float gravityDescente = 0.015f;
    public float vitesseMinMonte = 0.03f;
    public float vitesseMaxDescente = 0.03f;

    /// <summary>
    /// Working values that FixedUpdate changes step by step during a flight: the rising one is
    /// multiplied by 0.4 and the falling one by 1.05.
    /// </summary>
    private float tempGravityMonte = 0.03f;
    private float tempGravityDescente = 0.015f;

    public float airModifier = 0.5f;

    /// <summary>
    /// Surfaces currently touched from above; the character counts as grounded while this list is
    /// not empty. A Contains check before each Add prevents duplicates, and the list is cleared on
    /// respawn.
    /// </summary>
    List<GameObject> listGameObjCollisionSol = new List<GameObject>(4);

    public float speedHorizontal = 30f;

    /// <summary>
    /// Current zone mode, set by isZone3D. In 2D, X is pulled back to 0, and the jump methods
    /// refuse to act below y 1.5 (JumpInit and IncrJump only outside level 3).
    /// </summary>
    private bool m_is3D = true;
    /// <summary>
    /// Extra Z added to positionBase.z for whichever character is currently in front.
    /// </summary>
    private float decalage2Player = 2f;
    #endregion



    #region Attribut Monkey

    public float timeTotalAttack = 1f;
    #endregion

    #region Sound Monkey
    /// <summary>
    /// Seconds that a run clip must last without ground before Update switches to the fall clip.
    /// </summary>
    float timeToDisplayTombe = 0.1f;
    #endregion


    /// <summary>
    /// Banana sounds step through FxPlayer.BANANE + 1 to nbBanane; a gap longer than
    /// maxTimeLastBanane seconds restarts the sequence at 1.
    /// </summary>
    float currentTimeLastBanane;
    int currentSoundBanane = 1;
    int nbBanane = 8;
    float maxTimeLastBanane = 2f;

    public GameObject objShadow;

    public GameObject objParticuleInvincible;
    public GameObject objParticuleAimant;

    ObjMgr _objMgr;

    Transform refTransformLevel;

    bool inPause = false;

    int m_bonus;
    int m_distance;

    /// <summary>
    /// InstanceP1 or InstanceP2, depending on which player this is; it receives bananas, bonus,
    /// distance and the end of the level.
    /// </summary>
    ScorePlayer1 m_scoreInst;

    GameObject particleAttack;

    bool has2Joueur;
    /// <summary>
    /// −1 when not counting. A jump or spring sets it to 0, and FixedUpdate adds 1 each step, so
    /// ground contacts in the first two steps after takeoff are deferred instead of applied.
    /// </summary>
    int frameSinceSaut = -1;

    #region Zone Attribut JUKETTE
    CollisionSide collisionSideLeft;
    CollisionSide collisionSideRight;
    #endregion

    /// <summary>
    /// Set only at the end of init; Update, JumpInit and IncrJump do nothing before then.
    /// </summary>
    bool isInit = false;

    /// <summary>
    /// 1 to 3, taken from the scene name, with the tutorial also using 3; it selects the fall-death
    /// thresholds and the respawn heights.
    /// </summary>
    int nLevel = 1;

    /// <summary>
    /// Cleared after springs and enemy side hits so that OnCollisionEnter ignores contacts for a
    /// few frames; Update restores it through frameCollisionnable.
    /// </summary>
    bool collisionnable = true;
    bool isPlayer1 = true; // false si player2

    LstAchievmentLvlBase _achievmentLvl;

    /// <summary>
    /// Becomes true in the FixedUpdate step where init runs; before that, the character is pinned
    /// to its base pose.
    /// </summary>
    bool levelIsLoaded;
    GameObject _refModel;
    MenuLoadingLevel _menuLoadingLevel;

    GameObject gameObjPlayerDeltaplane;
    GameObject gameObjPlayerAnge;

    string currentZone = string.Empty;

    BoxCollider _myBoxCollider;

    CollisionPlateFormeTraverse _collisionPlateTraverse;

    ScriptCamera _refScriptCamera;

    bool isJuky = false;

    float speedDescenteMaxChuteLibre = -0.78f;

    int frameCollisionnable = 0;
    public Material m_materialInvincible1;
    public Material m_materialInvincible2;
    DataLevel _dataLevel;

    public int oldPlayerTuto;
    /// <summary>
    /// Incremented on each tutorial death, in place of spending a life.
    /// </summary>
    int idPlayerTuto = 0;
    bool isTuto = false;

    ItemsCurrent instanceItemCurrent;

    bool enabledBoxColliderSpeedY0 = false; // si le joueur retombe sur le sol grâce a la gravité, il faut attendre que la gravité l'amène à SpeedY == 0f avant de réactiver la BoxCollider

    /// <summary>
    /// Mirror of myRigidbody.useGravity, changed together with it at every site. When false,
    /// FixedUpdate moves the character by speedY; when true, the rigidbody's own gravity acts and
    /// speedY is not applied.
    /// </summary>
    bool usingGravity = false;

    public bool getIsAlive()
    {
        return alive;
    }


    /// <summary>
    /// Runs before Start, so prefixe is ready for the Resources paths built there.
    /// </summary>
    void Awake()
    {
        instanceItemCurrent = ItemsCurrent.Instance;

        prefixe = "HIGH";
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            prefixe = "LOW";
        }
        _menuLoadingLevel = GameObject.Find("GameObjectLoading").GetComponent<MenuLoadingLevel>();
    }

    // Use this for initialization
    void Start()
    {
        // Start builds the visible models and caches scene references. The model set follows
        // ChoixPlayer.IS_JUKY for this slot, in single or multi mode. Variant textures go on the
        // run model and on the first renderer named with "Root" in each flight model. stateGame is
        // fetched only if it is still null, the same guard used in init.
        if (stateGame == null)
        {
            stateGame = RefStateGame.Instance.getRefStateGame();
        }
        justDead = false;

        _dataLevel = GameObject.Find("GameObjectLevel").GetComponent<DataLevel>();

        // Only the parent name "player2" makes this the second player; any other name is player 1.
        string namePlayer = gameObject.transform.parent.name;
        if (namePlayer == "player2")
        {
            isPlayer1 = false;
        }

        int choixPlayer = 0;

        if (isPlayer1)
        {
            if (stateGame.has2Player() == false)
            {
                choixPlayer = ChoixPlayer.PLAYER_1;
            }
            else
            {
                choixPlayer = ChoixPlayer.PLAYER_1_MULTI;
            }
        }
        else
        {
            if (stateGame.has2Player() == false)
            {
                choixPlayer = ChoixPlayer.PLAYER_2;
            }
            else
            {
                choixPlayer = ChoixPlayer.PLAYER_2_MULTI;
            }
        }

        string nameRessource = string.Empty;
        // [ ON GERE ICI LE CHOIX DU PERSO SUIVANT PLAYER LOCAL/MULTI/PLAYERQUI RUSH/ANY CHARACTER CHOOSE ]

        if (ChoixPlayer.IS_JUKY(choixPlayer))
        {
            isJuky = true;
            nameRessource = "ANIM_JUKY_1";
            gameObjPlayerDeltaplane = Instantiate(Resources.Load(prefixe + "/prefab/ANIM_JUKY/JUKY_DELTAPLANE_GAME"), Vector3.zero, Quaternion.Euler(new Vector3(0f, 180f, 0f))) as GameObject;
            gameObjPlayerAnge = Instantiate(Resources.Load(prefixe + "/prefab/ANIM_JUKY/JUKY_ANGE"), Vector3.zero, Quaternion.Euler(new Vector3(0f, 180f, 0f))) as GameObject;
        }
        else
        {
            nameRessource = "ANIM_JUKETTE_1";
            isJuky = false;
            gameObjPlayerDeltaplane = Instantiate(Resources.Load(prefixe + "/prefab/ANIM_JUKY/JUKETTE_DELTAPLANE_GAME"), Vector3.zero, Quaternion.Euler(new Vector3(0f, 180f, 0f))) as GameObject;
            gameObjPlayerAnge = Instantiate(Resources.Load(prefixe + "/prefab/ANIM_JUKY/JUKETTE_ANGE"), Vector3.zero, Quaternion.Euler(new Vector3(0f, 180f, 0f))) as GameObject;
        }
        // ON charge le bon prefabs
        _refModel = Instantiate(Resources.Load(prefixe + "/prefab/ANIM_JUKY/" + nameRessource)) as GameObject;
        // The run model is renamed and parented to this transform, like both flight models below,
        // so they move with the character.
        _refModel.name = "ANIM_MONKEY_RUN";
        _refModel.transform.parent = transform;

        gameObjPlayerDeltaplane.transform.parent = transform;
        gameObjPlayerAnge.transform.parent = transform;

        // ON RECUPERE LES TEXTURES
        Renderer renderRootDeltaplane = null;
        Renderer renderRootAnge = null;

        Renderer[] tabRenderer = gameObjPlayerDeltaplane.transform.GetComponentsInChildren<Renderer>();
        // Takes the first renderer whose name contains "Root". If none matches, the reference
        // stays null and the variant texture is not applied to that flight model.
        for (int i = 0; i < tabRenderer.Length; i++)
        {
            if (tabRenderer[i].name.IndexOf("Root", System.StringComparison.Ordinal) != -1)
            {
                renderRootDeltaplane = tabRenderer[i];
                break;
            }
        }

        tabRenderer = gameObjPlayerAnge.transform.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < tabRenderer.Length; i++)
        {
            if (tabRenderer[i].name.IndexOf("Root", System.StringComparison.Ordinal) != -1)
            {
                renderRootAnge = tabRenderer[i];
                break;
            }
        }

        // The default variants keep the prefab texture; only these four choices swap it.
        if (choixPlayer == ChoixPlayer.JUKY_2)
        {
            Texture tex = Resources.Load(prefixe + "/Models/Objects/Juky/Texture_Juky_2") as Texture;
            _refModel.GetComponentInChildren<Renderer>().material.mainTexture = tex;
            if (renderRootDeltaplane != null)
                renderRootDeltaplane.material.mainTexture = tex;
            if (renderRootAnge != null)
                renderRootAnge.material.mainTexture = tex;
        }
        else if (choixPlayer == ChoixPlayer.JUKY_3)
        {
            Texture tex = Resources.Load(prefixe + "/Models/Objects/Juky/Texture_Juky_3") as Texture;
            _refModel.GetComponentInChildren<Renderer>().material.mainTexture = tex;
            if (renderRootDeltaplane != null)
                renderRootDeltaplane.material.mainTexture = tex;
            if (renderRootAnge != null)
                renderRootAnge.material.mainTexture = tex;
        }
        else if (choixPlayer == ChoixPlayer.JUKETTE_2)
        {
            Texture tex = Resources.Load(prefixe + "/Models/Objects/Jukette/Texture_Jukette_2") as Texture;
            _refModel.GetComponentInChildren<Renderer>().material.mainTexture = tex;
            if (renderRootDeltaplane != null)
                renderRootDeltaplane.material.mainTexture = tex;
            if (renderRootAnge != null)
                renderRootAnge.material.mainTexture = tex;
        }
        else if (choixPlayer == ChoixPlayer.JUKETTE_3)
        {
            Texture tex = Resources.Load(prefixe + "/Models/Objects/Jukette/Texture_Jukette_3") as Texture;
            _refModel.GetComponentInChildren<Renderer>().material.mainTexture = tex;
            if (renderRootDeltaplane != null)
                renderRootDeltaplane.material.mainTexture = tex;
            if (renderRootAnge != null)
                renderRootAnge.material.mainTexture = tex;
        }

        myTransform = transform;
        // Reapplied every FixedUpdate until loading completes.
        myTransform.localPosition = positionBase;
        myTransform.eulerAngles = rotationBase;

        gameObjPlayerDeltaplane.SetActiveRecursively(false);
        gameObjPlayerAnge.SetActiveRecursively(false);
        if (isPlayer1)
        {
            m_scoreInst = ScorePlayer1.InstanceP1;
        }
        else
        {
            m_scoreInst = ScorePlayer1.InstanceP2;
        }
        // Both score instances are reset, so the second player's Start also clears player 1's
        // score and the reverse.
        ScorePlayer1.InstanceP1.reset();
        ScorePlayer1.InstanceP2.reset();
        objParticuleInvincible.renderer.material = m_materialInvincible1;
        objParticuleInvincible.transform.FindChild("Outlines").gameObject.renderer.material = m_materialInvincible2;
        objParticuleInvincible.SetActiveRecursively(false);
        objParticuleAimant.SetActiveRecursively(false);
        myRigidbody = rigidbody;
        particleAttack = myTransform.FindChild("ParticleAttack").gameObject;
        particleAttack.SetActiveRecursively(false);

        _myBoxCollider = GetComponent<BoxCollider>();
        _collisionPlateTraverse = GetComponentInChildren<CollisionPlateFormeTraverse>();
        _refScriptCamera = GameObject.Find("GameObjectTransformCamera/Main Camera").GetComponent<ScriptCamera>();
        m_soundMgr = GameObject.Find("GameObjectTransformCamera/Main Camera").GetComponent<SoundMgr>();
        _objMgr = StaticObjMgr._refObjMgr;
        refTransformLevel = GameObject.Find("GameObjectLevel").transform;

        // Seeds the mirror from the rigidbody's configured useGravity.
        usingGravity = myRigidbody.useGravity;
    }
    // ON INITIALISE LE JOUEUR ICI APRES QUE TOUS SA COMPO SOIT INSTANCIER
    public void init()
    {
        // init runs once, from FixedUpdate, when the loading menu reports the level loaded. It
        // resets counters and reads the level from the state name (sceneLevel1 to 3; anything else
        // is the tutorial). In single-player it fetches and resets that level's achievement list.
        // It also caches animation clips and child probes, and spawns the FX object with the run
        // loop playing.
        isTuto = false;
        nbJump = 0;
        m_nbBanane = 0;
        alive = true;
        isInStar = false;

        if (stateGame == null)
        {
            stateGame = RefStateGame.Instance.getRefStateGame();
        }

        has2Joueur = stateGame.has2Player();

        if (stateGame.getCurrentState() == "sceneLevel1")
        {
            nLevel = 1;
            _achievmentLvl = null;
            if (has2Joueur == false)
            {
                _achievmentLvl = AchievmentMgr.Instance.getLstAchievmentLvl1();
                _achievmentLvl.reset();
            }
        }
        else if (stateGame.getCurrentState() == "sceneLevel2")
        {
            nLevel = 2;
            _achievmentLvl = null;
            if (has2Joueur == false)
            {
                _achievmentLvl = AchievmentMgr.Instance.getLstAchievmentLvl2();
                _achievmentLvl.reset();
            }
        }
        else if (stateGame.getCurrentState() == "sceneLevel3")
        {
            nLevel = 3;
            _achievmentLvl = null;
            if (has2Joueur == false)
            {
                _achievmentLvl = AchievmentMgr.Instance.getLstAchievmentLvl3();
                _achievmentLvl.reset();
            }
        }
        else
        {
            isTuto = true;
            nLevel = 3;
            _achievmentLvl = null; // Pas d'achivments sur tuto?
        }

        // Lane setup matters only with two players: player2 goes in front at its first 2D zone,
        // and player 1 starts in front.
        if (has2Joueur)
        {
            if (gameObject.transform.parent.name == "player2")
            {
                frontNextTime2D = true;
            }
            else
            {
                frontNextTime2D = false;
                isFront = true;
            }
        }

        componentAnimation = _refModel.GetComponent<Animation>();
        AnimRun = componentAnimation.GetClip("idle");
        AnimJump = componentAnimation.GetClip("jump");
        AnimDoubleJump = componentAnimation.GetClip("doubleJump");
        AnimTombe = componentAnimation.GetClip("tombe");
        AnimAttackJump = componentAnimation.GetClip("attackJump");
        AnimAttackRun = componentAnimation.GetClip("attackRun");

        // Children are matched by exact name. A missing CollisionLeft or CollisionRight leaves its
        // field null, and hasObjLeft/hasObjRight then return true.
        for (int i = 0; i < myTransform.childCount; i++)
        {
            string childname = myTransform.GetChild(i).name;

            if (childname == "CollisionAimant")
            {
                collisionAimant = myTransform.GetChild(i).gameObject.GetComponent<CollisionAimant>();
            }
            else if (childname == "CollisionRight")
            {
                collisionSideRight = myTransform.GetChild(i).gameObject.GetComponent<CollisionSide>();
            }
            else if (childname == "CollisionLeft")
            {
                collisionSideLeft = myTransform.GetChild(i).gameObject.GetComponent<CollisionSide>();
            }
        }

        m_fxMgr = (Instantiate(Resources.Load(prefixe + "/Prefab/GameObj/GameObjectFXPlayer")) as GameObject).GetComponent<FxPlayer>();
        m_fxMgr.gameObject.isStatic = true;
        m_fxMgr.playFX(FxPlayer.RUN, true);
        isInit = true;

    }

    // ON franchissemnt une case il faut changer de nom de zone pour demander la bonne vitesse au level manager
    public void setCurrentNameZone(string currZone)
    {
        currentZone = currZone;
    }

    /// <summary>
    /// Applies the custom vertical motion and the Z lane slide once per physics step, and also
    /// hosts the wait for the level to load and the deferred collider re-enable.
    /// </summary>
    void FixedUpdate()
    {
        if (inPause)
        {
            return;
        }

        // 2 cas possibles enabledBoxColliderSpeed0 == true si le joueur touche le sol et retombe lentement.
        if (enabledBoxColliderSpeedY0 == true && usingGravity == false && speedY <= 0.01f)
        {
            // Completes activeCollider's deferral: the box collider returns once custom motion is
            // active and the rise has slowed to 0.01 or below.
            _myBoxCollider.enabled = true;
            enabledBoxColliderSpeedY0 = false;
        }

        // ON ATTEND QUE LE LEVEL SOIT CHARGE
        if (levelIsLoaded == false)
        {
            // init runs in the same step the loader reports done, and that step returns without
            // moving the character.
            if (_menuLoadingLevel.getIsLoaded() == true)
            {
                init();
                levelIsLoaded = true;
                return;
            }
            else
            {
                myTransform.localPosition = positionBase;
                myTransform.eulerAngles = rotationBase;
                // on attend le chargement complet du level
                return;
            }
        }
        if (!isInit)
        {
            return;
        }

        // Position Player Update
        Vector3 currentPosition = myTransform.localPosition;


        // The position uses the speed from before this step's update. When rising, the
        // deceleration starts at gravityMonte and is multiplied by 0.4, floored at
        // vitesseMinMonte. With the initial values, 0.03 × 0.4 = 0.012 is floored back to 0.03,
        // giving a constant 0.03 per step: a 0.6 spring goes 0.6, 0.57, 0.54 and rises for about
        // 20 steps.
        if (usingGravity == false)
        {
            currentPosition = new Vector3(currentPosition.x, currentPosition.y + speedY, currentPosition.z);
            if(speedY > 0)
            {
                speedY -= tempGravityMonte;
                tempGravityMonte *= 0.4f;
                if (tempGravityMonte <= vitesseMinMonte)
                {
                    tempGravityMonte = vitesseMinMonte;
                }
            }
            else
            {
                // When falling, the deceleration starts at gravityDescente and grows ×1.05 per
                // step up to vitesseMaxDescente. With 0.015 and 0.03, the cap is reached after 15
                // steps, since 1.05^15 ≈ 2.08.
                speedY -= tempGravityDescente;
                // Once a deltaplane fall passes speedDescenteMax, the walking model and shadow are
                // hidden and a flight model is shown, the angel one after a respawn. The speed is
                // then held at speedDescenteMax.
                if (isInDeltaplane == true && speedY < speedDescenteMax)
                {
                    if ((justDead == false && gameObjPlayerDeltaplane.active == false) || (justDead && gameObjPlayerAnge.active == false))
                    {
                        if (objShadow)
                        {
                            objShadow.active = false;
                        }
                        _refModel.SetActiveRecursively(false);

                        //ON CHOISIT LA BONNE ANIM
                        if(justDead == false)
                        {
                            gameObjPlayerDeltaplane.SetActiveRecursively(true);
                        }
                        else
                        {
                            gameObjPlayerAnge.SetActiveRecursively(true);
                            gameObjPlayerDeltaplane.SetActiveRecursively(false);
                        }
                        
                    }
                    speedY = speedDescenteMax; // Limit of speed
                }
                // Free-fall limit for every other case.
                if (speedY < speedDescenteMaxChuteLibre)
                {
                    speedY = speedDescenteMaxChuteLibre;
                }
                tempGravityDescente *= 1.05f;
                if (tempGravityDescente >= vitesseMaxDescente)
                {
                    tempGravityDescente = vitesseMaxDescente;
                }
            }
        }

        // Counted per physics step, not per rendered frame.
        if (frameSinceSaut != -1)
        {
            frameSinceSaut++;
        }

        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so a 0.02 s step moves the
        // lane 0.06 units per step. Within that distance of the target, the character snaps
        // exactly onto it.
        float moveByFrame = Time.deltaTime * 3f;
        float zToPosition;

        if (isFront == true)
        {
            zToPosition = positionBase.z + decalage2Player;
        }
        else
        {
            zToPosition = positionBase.z;
        }
        if (currentPosition.z < zToPosition - moveByFrame)
        {
            currentPosition += new Vector3(0f, 0f, moveByFrame);
        }
        else if (currentPosition.z > zToPosition + moveByFrame)
        {
            currentPosition -= new Vector3(0f, 0f, moveByFrame);
        }
        else
        {
            currentPosition = new Vector3(currentPosition.x, currentPosition.y, zToPosition);
        }
        myTransform.localPosition = currentPosition;
    }

    public int getIdPlayerTuto()
    {
        return idPlayerTuto;
    }

    // Update is called once per frame
    void Update()
    {
        // Update handles per-frame game logic: fall death, the attack spin, power-up timers with
        // HUD blinking, flight model restore, the fall-animation delay, the banana sound reset and
        // the collision-immunity countdown.
        if (inPause)
        {
            return;
        }

        if (!isInit)
        {
            return;
        }

        // condition afin de "resetter" le joueur s'il tombe sous le ZERO dans les zones 2D

        bool toMort = false;
        Transform emit;

        // Fall-death tests. Levels 1 and 2 die below z −0.6 or, in a settled 2D zone, below y 0.3.
        // Level 2 also dies below y −8, or below y −3 in 2D. Level 3 and the tutorial die below y
        // −10, below 2D y −3, or below z −0.6.
        if (nLevel == 1 || nLevel == 2)
        {
            if (myTransform.localPosition.z < -0.6f || (!m_is3D && !isTransition3D2D && myTransform.localPosition.y < 0.3f))
            {
                toMort = true;
            }
        }
        if (nLevel == 2)
        {
            if (myTransform.localPosition.y < -8f
                || (!m_is3D && !isTransition3D2D && myTransform.localPosition.y < -3f)
                || (myTransform.localPosition.z < -0.6f))
            {
                toMort = true;
            }
        }
        else if (nLevel == 3)
        {
            if (myTransform.localPosition.y < -10f
                || (!m_is3D && !isTransition3D2D && myTransform.localPosition.y < -3f)
                || (myTransform.localPosition.z < -0.6f))
            {
                toMort = true;
            }
        }

        // Skipped while the state reports its reset screen shown. With lives left, or in the
        // tutorial, which spends none, the character respawns; otherwise the object is destroyed
        // and the level is scored.
        if (toMort && stateGame.resetIsShowed() == false)
        {
            if ((LifeMgr.getNbLife() > 0 || isTuto == true))
            {
                emit = _objMgr.getParticule(ObjMgr.ID_PARTICULE_DEATH_PLAYER);
                emit.parent = refTransformLevel;
                emit.position = myTransform.position + new Vector3(0f, 0.7f, 0f);
                justDead = true;
                if (isTuto == false)
                {
                    LifeMgr.decrLife();
                }
                else
                {
                    _dataLevel.mortInZone(currentZone);
                    idPlayerTuto += 1;
                }

                canDoubleJump = false;
                nbJump = 0;
                speedY = 0;
                tempGravityMonte = gravityMonte;
                tempGravityDescente = gravityDescente;
                myRigidbody.velocity = Vector3.zero;
                isGround = false;
                // Respawn height above positionBase: in 3D, +11 on level 3 and +8 elsewhere; in
                // 2D, +12 and +18.
                if (m_is3D)
                {
                    if (nLevel == 3)
                    {
                        myTransform.localPosition = positionBase + new Vector3(0f, 11, 0);
                    }
                    else
                    {
                        myTransform.localPosition = positionBase + new Vector3(0f, 8, 0);
                    }
                }
                else
                {
                    if (nLevel == 3)
                    {
                        myTransform.localPosition = positionBase + new Vector3(0f, 12, 0);
                    }
                    else
                    {
                        myTransform.localPosition = positionBase + new Vector3(0f, 18, 0);
                    }
                }
                m_fxMgr.stopFXLoop();
                // The respawn drops into a forced tier-3 glide of 9 s with custom motion. Player 1
                // gets the deltaplane HUD item only if not already flying.
                if (usingGravity == true)
                {
                    myRigidbody.useGravity = false;
                    usingGravity = false;
                }
                if (isPlayer1)
                {
                    if (isInDeltaplane == false)
                    {
                        instanceItemCurrent.addItemJ1(ItemsCurrent.DELTAPLANE);
                    }
                }
                stateDeltaplane = 3;
                isInDeltaplane = true;
                timeBeginDeltaplane = 0;
                _dataLevel.getGUILevel().ressucite();
                m_fxMgr.stopFXLoop();
                m_fxMgr.playFX(FxPlayer.WELCOME_BACK, false);
                // Cleared so that stale ground contacts cannot keep the respawned character
                // grounded.
                listGameObjCollisionSol.Clear();
            }
            else
            {
                emit = _objMgr.getParticule(ObjMgr.ID_PARTICULE_DEATH_PLAYER);
                emit.parent = refTransformLevel;
                emit.position = myTransform.position + new Vector3(0f, 0.7f, 0f);

                m_fxMgr.stopFXLoop();
                m_soundMgr.PlayMusicOneShot("loose");
                // Destroy takes effect after the current frame's updates, so the lines after it
                // still run.
                Destroy(gameObject);
                alive = false;
                m_scoreInst.endLevel(nLevel);
                if (isPlayer1 && has2Joueur == false)
                    DataPlayer.Instance.majAchievment();
            }
        }

        // Attack
        if (isAttacking)
        {
            // The model spins one full turn backwards over timeTotalAttack, with angle =
            // −360·t/timeTotalAttack; for example, t = 0.25 with 1 s gives −90°. At the end, the
            // rotation resets and the clip returns to run or fall according to isGround.
            timeCurrentAttack += Time.deltaTime;

            Transform trModel = _refModel.transform;
            if (timeCurrentAttack >= timeTotalAttack)
            {
                trModel.localRotation = Quaternion.Euler(Vector3.zero);
                particleAttack.SetActiveRecursively(false);
                isAttacking = false;
                if (isGround)
                    StateRun();
                else
                    StateAnimTombe();
            }
            else
            {
                float angle = -((timeCurrentAttack * 360) / timeTotalAttack);
                trModel.localRotation = Quaternion.Euler(new Vector3(0, angle, 0));
            }
        }

        //Update ETOILE
        if (isInStar)
        {
            // A star ends when its tier time is reached. Before that, if the star is player 1's
            // first HUD item, it blinks during its last 2 s: a tier-2 star of 6 s blinks from 4 s
            // on.
            timeBeginStar += Time.deltaTime;
            if ((stateStar == 1 && timeBeginStar >= timeEndStarA) || (stateStar == 2 && timeBeginStar >= timeEndStarB) || (stateStar == 3 && timeBeginStar >= timeEndStarC))
            {
                if (isPlayer1)
                {
                    instanceItemCurrent.removeItem(ItemsCurrent.STAR);
                }
                isInStar = false;
                objParticuleInvincible.SetActiveRecursively(false);
            }
            else
            {
                if (isPlayer1)
                {
                    if (instanceItemCurrent.getFirstItemJ1() == ItemsCurrent.STAR)
                    {
                        bool faireClignoter = false;
                        if (stateStar == 1)
                        {
                            if (timeEndStarA - timeBeginStar < 2f)
                            {
                                faireClignoter = true;
                            }
                        }
                        else if (stateStar == 2)
                        {
                            if (timeEndStarB - timeBeginStar < 2f)
                            {
                                faireClignoter = true;
                            }
                        }
                        else if (stateStar == 3)
                        {
                            if (timeEndStarC - timeBeginStar < 2f)
                            {
                                faireClignoter = true;
                            }
                        }
                        instanceItemCurrent.setClignoteItemJ1(faireClignoter);
                    }
                }
            }
        }


        //Update Aimant
        if (isInMagnet)
        {
            // Same timing and blink rule as the star; on expiry, the magnet probe's collider is
            // also turned off.
            timeBeginMagnet += Time.deltaTime;
            if ((stateMagnet == 1 && timeBeginMagnet >= timeEndMagnetA) || (stateMagnet == 2 && timeBeginMagnet >= timeEndMagnetB) || (stateMagnet == 3 && timeBeginMagnet >= timeEndMagnetC))
            {
                isInMagnet = false;
                collisionAimant.desactiveCollider();
                objParticuleAimant.SetActiveRecursively(false);
                if (isPlayer1)
                {
                    instanceItemCurrent.removeItem(ItemsCurrent.MAGNET);
                }
            }
            else
            {
                if (isPlayer1)
                {
                    if (instanceItemCurrent.getFirstItemJ1() == ItemsCurrent.MAGNET)
                    {
                        bool faireClignoter = false;
                        if (stateMagnet == 1)
                        {
                            if (timeEndMagnetA - timeBeginMagnet < 2f)
                            {
                                faireClignoter = true;
                            }
                        }
                        else if (stateMagnet == 2)
                        {
                            if (timeEndMagnetB - timeBeginMagnet < 2f)
                            {
                                faireClignoter = true;
                            }
                        }
                        else if (stateMagnet == 3)
                        {
                            if (timeEndMagnetC - timeBeginMagnet < 2f)
                            {
                                faireClignoter = true;
                            }
                        }
                        instanceItemCurrent.setClignoteItemJ1(faireClignoter);
                    }
                }
            }
        }

        // Update Deltaplane
        if (isInDeltaplane)
        {
            // Entering 2D ends the flight, except on level 3. On expiry, a character already on
            // the ground gets rigidbody gravity back, which setIsGround withholds during a flight.
            if (isTransition3D2D == true && nLevel != 3)
            {
                StopVolDeltaplane();
            }
            else
            {
                timeBeginDeltaplane += Time.deltaTime;
                if ((stateDeltaplane == 1 && timeBeginDeltaplane >= timeEndDeltaplaneA) || (stateDeltaplane == 2 && timeBeginDeltaplane >= timeEndDeltaplaneB) || (stateDeltaplane == 3 && timeBeginDeltaplane >= timeEndDeltaplaneC))
                {
                    StopVolDeltaplane();
                    if (isGround == true && usingGravity == false)
                    {
                        myRigidbody.useGravity = true;
                        usingGravity = true;
                    }
                }
                else
                {
                    if (isPlayer1)
                    {
                        if (instanceItemCurrent.getFirstItemJ1() == ItemsCurrent.DELTAPLANE)
                        {
                            bool faireClignoter = false;
                            if (stateDeltaplane == 1)
                            {
                                if (timeEndDeltaplaneA - timeBeginDeltaplane < 2f)
                                {
                                    faireClignoter = true;
                                }
                            }
                            else if (stateDeltaplane == 2)
                            {
                                if (timeEndDeltaplaneB - timeBeginDeltaplane < 2f)
                                {
                                    faireClignoter = true;
                                }
                            }
                            else if (stateDeltaplane == 3)
                            {
                                if (timeEndDeltaplaneC - timeBeginDeltaplane < 2f)
                                {
                                    faireClignoter = true;
                                }
                            }
                            instanceItemCurrent.setClignoteItemJ1(faireClignoter);
                        }
                    }
                }
            }
        }
        else
        {
            // After a flight ends, the walking model is restored from whichever flight model is
            // still visible.
            if (gameObjPlayerDeltaplane.activeSelf == true)
            {
                _refModel.SetActiveRecursively(true);
                gameObjPlayerDeltaplane.SetActiveRecursively(false);
            }
            else if (gameObjPlayerAnge.activeSelf == true)
            {
                _refModel.SetActiveRecursively(true);
                gameObjPlayerAnge.SetActiveRecursively(false);
            }
        }

        // 2. Anim Pres du sol
        if (displayTombe)
        {
            // The fall clip starts only if the run clip is still current after timeToDisplayTombe;
            // any other clip cancels the wait. Time is compared before this frame is added, so the
            // switch comes one frame after the limit.
            if (componentAnimation.clip == AnimRun)
            {
                if (currentTimeTombe > timeToDisplayTombe)
                {
                    displayTombe = false;
                    StateAnimTombe();
                }
                currentTimeTombe += Time.deltaTime;
            }
            else
            {
                displayTombe = false;
            }
        }

        // The 2 s gap that restarts the banana sound sequence is measured here.
        currentTimeLastBanane += Time.deltaTime;
        if (currentTimeLastBanane > maxTimeLastBanane)
        {
            currentSoundBanane = 1;
        }

        // The countdown is checked before it is incremented, so starting from 0 it takes four
        // Update calls for collisionnable to return.
        if (collisionnable == false)
        {
            if (frameCollisionnable > 2)
            {
                collisionnable = true;
            }
            frameCollisionnable++;
        }
    }

    public FxPlayer getFxPlayer()
    {
        return m_fxMgr;
    }

    /// <summary>
    /// JumpInit starts a jump with custom motion: it zeroes rigidbody velocity, turns off rigidbody
    /// gravity, resets the decay values and sets speedY to jumpInit. The sound choice reads
    /// getCanDoubleJump, which depends on the nbJump and canDoubleJump values that StateJump
    /// changes. frameSinceSaut = 0 opens the landing deferral window.
    /// </summary>
    public void JumpInit()
    {
        if (!isInit)
        {
            return;
        }
        if (nLevel != 3 && m_is3D == false)
        {
            if (myTransform.localPosition.y < 1.5f)
            {
                return;
            }
        }
        if (nbJump <= 1)
        { // uniquement pour pas avoir des fx a chaque incrémentation de saut
            Transform emit = _objMgr.getParticule(ObjMgr.ID_PARTICULE_JUMP);
            emit.position = myTransform.position;
            emit.parent = refTransformLevel;
        }
        myRigidbody.velocity = Vector3.zero;
        if (usingGravity == true)
        {
            myRigidbody.useGravity = false;
            usingGravity = false;
        }
        tempGravityMonte = gravityMonte;
        tempGravityDescente = gravityDescente;
        speedY = jumpInit;
        if (getCanDoubleJump() == false)
        {
            m_fxMgr.playFX(FxPlayer.JUMP_1, false);
        }
        else
        {
            m_fxMgr.playFX(FxPlayer.JUMP_2, false);
        }
        frameSinceSaut = 0;
    }

    /// <summary>
    /// Drops the box collider only while airborne; activeCollider brings it back.
    /// </summary>
    public void desactiveCollider()
    {
        if (isGround == false)
        {
            _myBoxCollider.enabled = false;
        }
    }

    public void displayInFront()
    {
        _refScriptCamera.displayJukyFront();
    }

    /// <summary>
    /// While still rising, the re-enable is deferred to FixedUpdate until speedY falls to 0.01 or
    /// below; otherwise it happens immediately.
    /// </summary>
    public void activeCollider()
    {
        if (speedY > 0)
        {
            enabledBoxColliderSpeedY0 = true;
        }
        else
        {
            enabledBoxColliderSpeedY0 = false;
            _myBoxCollider.enabled = true;
        }
    }

    public void stopDisplayInFront()
    {
        _refScriptCamera.stopDisplayJukyFront();
    }

    public bool IsInDeltaplane()
    {
        return isInDeltaplane;
    }

    /// <summary>
    /// Ends a flight: it removes player 1's HUD item and clears justDead. Update swaps the model
    /// back, and gravity handling is left to the callers.
    /// </summary>
    public void StopVolDeltaplane()
    {
        if (isPlayer1)
        {
            instanceItemCurrent.removeItem(ItemsCurrent.DELTAPLANE);
        }
        justDead = false;
        isInDeltaplane = false;
    }

    /// <summary>
    /// Adds incrJumpByFrame to speedY on each call, lengthening a held jump. Each call also resets
    /// the decay values, so repeated calls keep the rise at full strength.
    /// </summary>
    public void IncrJump()
    {
        if (!isInit)
        {
            return;
        }
        if (nLevel != 3 && m_is3D == false)
        {
            if (myTransform.localPosition.y < 1.5f)
            {
                return;
            }
        }
        if (objShadow)
        {
            objShadow.active = false;
        }
        myRigidbody.velocity = Vector3.zero;

        if (usingGravity == true)
        {
            myRigidbody.useGravity = false;
            usingGravity = false;
        }
        tempGravityMonte = gravityMonte;
        tempGravityDescente = gravityDescente;
        speedY += incrJumpByFrame;
    }

    /// <summary>
    /// Runs after this frame's physics callbacks, so it settles the ground state from what the
    /// collision methods recorded, and it clamps X.
    /// </summary>
    void LateUpdate()
    {
        if (inPause)
        {
            return;
        }

        if (nbCaseWMax == 0)
        {
            nbCaseWMax = _dataLevel.getZoneMgr().getNbCaseWMax();
        }

        // For example, nbCaseWMax 3 gives a limit of 2.5: x 2.52 is pulled back to 2.5, while x
        // 2.505 stays within the 0.01 tolerance.
        float limit = ((float)nbCaseWMax - 0.5f);
        Vector3 currentPosition = myTransform.localPosition;

        if (currentPosition.x < -(limit - 0.01f))
        {
            currentPosition = new Vector3(-limit, currentPosition.y, currentPosition.z);
            myTransform.localPosition = currentPosition;
        }
        else if (currentPosition.x > (limit + 0.01f))
        {
            currentPosition = new Vector3(limit, currentPosition.y, currentPosition.z);
            myTransform.localPosition = currentPosition;
        }

        // In 2D, X moves toward 0 at 3.5 units per second, about 0.07 per 0.02 s frame; a
        // remainder smaller than one step snaps to 0.
        if (m_is3D == false)
        {
            if (currentPosition.x != 0)
            {
                float moveBySeconde = 3.5f * Time.deltaTime;
                if (System.Math.Abs(currentPosition.x) < moveBySeconde)
                {
                    myTransform.localPosition = new Vector3(0f, currentPosition.y, currentPosition.z);
                }
                else if (currentPosition.x > moveBySeconde)
                {
                    myTransform.localPosition = new Vector3(currentPosition.x - moveBySeconde, currentPosition.y, currentPosition.z);
                }
                else
                {
                    myTransform.localPosition = new Vector3(currentPosition.x + moveBySeconde, currentPosition.y, currentPosition.z);
                }
            }
        }

        // Ungrounding happens only if the exit flag is still set and no surface has been added
        // back since.
        if (notGroundNextUpdate == true && listGameObjCollisionSol.Count == 0)
        {
            setIsGround(false);
        }

        // Applies a deferred landing once the jump is more than two steps old and a surface is
        // still touched; otherwise the flag waits.
        if (groundNextUpdate == true && listGameObjCollisionSol.Count > 0 && frameSinceSaut > 2)
        {
            setIsGround(true);
            groundNextUpdate = false;
        }
        notGroundNextUpdate = false;
    }

    /// <summary>
    /// True only when grounded and with the run or attack-run clip current, so a grounded character
    /// still in the jump or fall clip reports false.
    /// </summary>
    public bool getIsGround()
    {
        return (isGround == true && (componentAnimation.clip == AnimRun || componentAnimation.clip == AnimAttackRun));
    }

    /// <summary>
    /// Restarts the fall clip only if it is not already current, then hides the shadow and stops
    /// looping FX.
    /// </summary>
    public void StateAnimTombe()
    {
        if (componentAnimation.clip != AnimTombe)
        {
            componentAnimation.Rewind();
            componentAnimation.clip = AnimTombe;
            componentAnimation.Play();
        }
        objShadow.active = false;

        m_fxMgr.stopFXLoop();
    }

    /// <summary>
    /// StateJump chooses the jump animation. If getCanDoubleJump is true, it plays the double jump
    /// and sets nbJump to 2. Otherwise it plays the single jump only from nbJump 0, and a third
    /// press changes nothing. canDoubleJump is consumed in every case, and forceTrue skips the 2D
    /// height check.
    /// </summary>
    public void StateJump(bool forceTrue = false)
    {
        if (!m_is3D)
        {
            if (true != forceTrue)
            {
                if (myTransform.localPosition.y < 1.5f)
                {
                    return;
                }
            }
        }

        m_fxMgr.stopFXLoop();
        if (getCanDoubleJump() == true)
        {
            componentAnimation.Rewind();
            componentAnimation.clip = AnimDoubleJump;
            componentAnimation.Play();
            nbJump = 2;
        }
        else
        {
            if (nbJump == 0)
            {
                componentAnimation.Rewind();
                componentAnimation.clip = AnimJump;
                componentAnimation.Play();
                nbJump = 1;
            }
        }


        objShadow.active = false;
        canDoubleJump = false;
    }

    /// <summary>
    /// Restarts the run clip and its looping FX only if another clip was current; the shadow is
    /// shown in every case.
    /// </summary>
    public void StateRun()
    {
        if (componentAnimation.clip != AnimRun)
        {
            componentAnimation.Rewind();
            componentAnimation.clip = AnimRun;
            componentAnimation.Play();

            m_fxMgr.playFX(FxPlayer.RUN, true);
        }
        objShadow.active = true;
    }

    /// <summary>
    /// Returns at once when the value is unchanged. Landing ends a flight only after more than 0.32
    /// s of flight, resets jump counters, hands motion to rigidbody gravity unless flying, zeroes
    /// speeds and starts the run. Leaving the ground only arms the delayed fall animation.
    /// </summary>
    public void setIsGround(bool ground)
    {
        if (isGround == ground)
        {
            return;
        }

        if (ground == true)
        {
            if (timeBeginDeltaplane > 0.32f)
            {
                StopVolDeltaplane();
            }
        }

        isGround = ground;
        if (isGround == true)
        {
            // Landing dust appears only when more than one step has passed since a jump; with no
            // jump tracked, frameSinceSaut is −1, so walking onto ground shows none.
            if (frameSinceSaut > 1)
            {
                Transform emit = _objMgr.getParticule(ObjMgr.ID_PARTICULE_JUMP);
                emit.position = myTransform.position;
                emit.parent = refTransformLevel;
            }
            frameSinceSaut = -1;
            displayTombe = false;
            notGroundNextUpdate = false;
            nbJump = 0;

            if (isInDeltaplane == false && usingGravity == false)
            {
                myRigidbody.useGravity = true;
                usingGravity = true;
            }
            myRigidbody.velocity = Vector3.zero;
            speedY = 0f;
            tempGravityMonte = gravityMonte;
            tempGravityDescente = gravityDescente;
            canDoubleJump = false;
            StateRun();
        }
        else
        {
            displayTombe = true;
            currentTimeTombe = 0;
        }
    }

    /// <summary>
    /// Requires canDoubleJump, which only an enemy stomp sets, or an active star, and also either
    /// the first jump or the fall clip. For example, a star with nbJump 2 returns false.
    /// </summary>
    public bool getCanDoubleJump()
    {
        return (canDoubleJump || isInStar) && (nbJump == 1 || componentAnimation.clip == AnimTombe);
    }

    /// <summary>
    /// Item layers are ignored. Removing the last listed surface only raises a flag, and LateUpdate
    /// makes the decision.
    /// </summary>
    void OnCollisionExit(Collision collisionInfo)
    {
        int layerObj = collisionInfo.gameObject.layer;
        if (EnumTagObject.isItem(layerObj) == true)
        {
            return;
        }
        if (listGameObjCollisionSol.Contains(collisionInfo.gameObject) == false)
        {
            return;
        }
        listGameObjCollisionSol.Remove(collisionInfo.gameObject);

        if (listGameObjCollisionSol.Count == 0)
        {
            notGroundNextUpdate = true;
        }
    }

    /// <summary>
    /// Registers ground contacts that OnCollisionEnter skipped, such as those during collision
    /// immunity, which this method does not check. It is skipped while grounded or rising, and
    /// items, springs and enemies never count. Only the first contact point is examined, since both
    /// branches return. A normal with an upward component above 0.3 counts as ground.
    /// </summary>
    void OnCollisionStay(Collision collisionInfo)
    {
        if (isGround || speedY > 0f)
        {
            return;
        }
        GameObject objCollider = collisionInfo.gameObject;
        int layerObj = objCollider.layer;
        if (EnumTagObject.isItem(layerObj) == false &&
            EnumTagObject.isRessort(layerObj) == false &&
            layerObj != EnumTagObject.LAYER_ENEMY)
        {
            foreach (ContactPoint contact in collisionInfo.contacts)
            {
                float pointDirection = Vector3.Dot(contact.normal, Vector3.up);
                if (pointDirection > 0.3f)
                {
                    notGroundNextUpdate = false;
                    if (frameSinceSaut == -1 || frameSinceSaut > 2)
                    {
                        setIsGround(true);
                    }
                    else
                    {
                        groundNextUpdate = true;
                    }
                    if (listGameObjCollisionSol.Contains(collisionInfo.gameObject) == false)
                    {
                        listGameObjCollisionSol.Add(collisionInfo.gameObject);
                    }
                    return;
                }
                else
                {
                    return;
                }
            }
        }
    }

    public void collideItem(int layerObj, GameObject objCollider)
    {
        // collideItem dispatches a pickup by layer. Normal bananas A/B/C add 1/2/3 and super
        // bananas add 5/10/15; the counts are mirrored to achievements only in single-player.
        // Spring layers launch the character instead of being collected.
        if (EnumTagObject.isItem(layerObj))
        {
            Transform objColliderTransform = objCollider.transform;

            if (EnumTagObject.isRessort(layerObj) == false)
            {
                if (EnumTagObject.isBananeNormal(layerObj))
                {
                    if (layerObj == EnumTagObject.LAYER_BANANE_A)
                    {
                        m_nbBanane++;
                        if (_achievmentLvl != null && has2Joueur == false)
                        {
                            _achievmentLvl.GrapBananaz(1);
                        }
                    }
                    else if (layerObj == EnumTagObject.LAYER_BANANE_B)
                    {
                        m_nbBanane += 2;
                        if (_achievmentLvl != null && has2Joueur == false)
                        {
                            _achievmentLvl.GrapBananaz(2);
                        }
                    }
                    else if (layerObj == EnumTagObject.LAYER_BANANE_C)
                    {
                        m_nbBanane += 3;
                        if (_achievmentLvl != null && has2Joueur == false)
                        {
                            _achievmentLvl.GrapBananaz(3);
                        }
                    }
                    Transform emit = _objMgr.getParticule(ObjMgr.ID_PARTICULE_BANANE);
                    emit.parent = refTransformLevel;
                    emit.position = objColliderTransform.position + new Vector3(0, 0.7f, 0);

                    m_scoreInst.setNbBanane(m_nbBanane);

                    playSoundBanane();
                }
                else if (EnumTagObject.isBananeSuper(layerObj))
                {
                    if (layerObj == EnumTagObject.LAYER_SUPER_BANANE_A)
                    {
                        m_nbBanane += 5;
                        if (_achievmentLvl != null && has2Joueur == false)
                        {
                            _achievmentLvl.GrapBananaz(5);
                        }
                    }
                    else if (layerObj == EnumTagObject.LAYER_SUPER_BANANE_B)
                    {
                        m_nbBanane += 10;
                        if (_achievmentLvl != null && has2Joueur == false)
                        {
                            _achievmentLvl.GrapBananaz(10);
                        }
                    }
                    else if (layerObj == EnumTagObject.LAYER_SUPER_BANANE_C)
                    {
                        m_nbBanane += 15;
                        if (_achievmentLvl != null && has2Joueur == false)
                        {
                            _achievmentLvl.GrapBananaz(15);
                        }
                    }

                    playSoundBanane();
                    Transform emit = _objMgr.getParticule(ObjMgr.ID_PARTICULE_SUPER_BANANE);
                    emit.parent = refTransformLevel;
                    emit.position = objColliderTransform.position + new Vector3(0, 0.7f, 0);

                    m_scoreInst.setNbBanane(m_nbBanane);
                }

                Transform parentz = objColliderTransform.parent;
                // Every non-spring item, including bananas and power-ups, has its parent moved far
                // out of the level rather than destroyed.
                parentz.position = new Vector3(-9999f, -9999f, -9999f);

                // Collision ITEM
                if (EnumTagObject.isStar(layerObj))
                {
                    // Re-collecting a star restarts the timer and may change the tier; the HUD
                    // item is added only if no star was already active.
                    if (layerObj == EnumTagObject.LAYER_STAR_A)
                    {
                        m_bonus += BonusItem.item_3_A;
                        stateStar = 1;
                    }
                    else if (layerObj == EnumTagObject.LAYER_STAR_B)
                    {
                        m_bonus += BonusItem.item_3_B;
                        stateStar = 2;
                    }
                    else if (layerObj == EnumTagObject.LAYER_STAR_C)
                    {
                        m_bonus += BonusItem.item_3_C;
                        stateStar = 3;
                    }
                    if (isPlayer1 && isInStar == false)
                    {
                        instanceItemCurrent.addItemJ1(ItemsCurrent.STAR);
                    }

                    // si jukette en plein saut on rebascule en saut simple
                    if (nbJump > 1)
                    {
                        nbJump = 1;
                    }

                    isInStar = true;

                    m_fxMgr.playFX(FxPlayer.STAR, false);

                    objParticuleInvincible.SetActiveRecursively(true);
                    timeBeginStar = 0f;
                }
                else if (EnumTagObject.isMagnet(layerObj))
                {
                    if (layerObj == EnumTagObject.LAYER_MAGNET_A)
                    {
                        m_bonus += BonusItem.item_4_A;
                        stateMagnet = 1;
                    }
                    else if (layerObj == EnumTagObject.LAYER_MAGNET_B)
                    {
                        m_bonus += BonusItem.item_4_B;
                        stateMagnet = 2;
                    }
                    else if (layerObj == EnumTagObject.LAYER_MAGNET_C)
                    {
                        m_bonus += BonusItem.item_4_C;
                        stateMagnet = 3;
                    }

                    if (isPlayer1 && isInMagnet == false)
                    {
                        instanceItemCurrent.addItemJ1(ItemsCurrent.MAGNET);
                    }

                    m_fxMgr.playFX(FxPlayer.MAGNET, false);

                    isInMagnet = true;
                    timeBeginMagnet = 0;
                    objParticuleAimant.SetActiveRecursively(true);
                    collisionAimant.activeCollider();
                }
                else if (EnumTagObject.isDeltaplane(layerObj))
                {
                    if (layerObj == EnumTagObject.LAYER_DELTAPLANE_A)
                    {
                        m_bonus += BonusItem.item_5_A;
                        stateDeltaplane = 1;
                    }
                    else if (layerObj == EnumTagObject.LAYER_DELTAPLANE_B)
                    {
                        m_bonus += BonusItem.item_5_B;
                        stateDeltaplane = 2;
                    }
                    else if (layerObj == EnumTagObject.LAYER_DELTAPLANE_C)
                    {
                        m_bonus += BonusItem.item_5_C;
                        stateDeltaplane = 3;
                    }
                    if (isPlayer1 && isInDeltaplane == false)
                    {
                        instanceItemCurrent.addItemJ1(ItemsCurrent.DELTAPLANE);
                    }
                    m_fxMgr.playFX(FxPlayer.DELTAPLANE, false);

                    // The flight switches to custom motion. speedY is kept, so the glide model
                    // appears only once the fall passes speedDescenteMax.
                    if (usingGravity == true)
                    {
                        myRigidbody.useGravity = false;
                        usingGravity = false;
                    }
                    isInDeltaplane = true;
                    timeBeginDeltaplane = 0;
                }
            }
            else
            {
                // Collision RESSORT

                if (usingGravity == true)
                {
                    myRigidbody.useGravity = false;
                    usingGravity = false;
                }
                // Springs set speedY directly, start a short collision immunity and force the jump
                // animation regardless of 2D height. They also restart the landing deferral, so
                // the spring's own contact cannot land the character.
                tempGravityMonte = gravityMonte;
                tempGravityDescente = gravityDescente;

                if (layerObj == EnumTagObject.LAYER_RESSORT_A)
                {
                    speedY = forceRessortA;
                    m_fxMgr.playFX(FxPlayer.RESSORT_AB, false);

                    Transform emit = _objMgr.getParticule(ObjMgr.ID_PARTICULE_RESSORT_A);
                    emit.parent = refTransformLevel;
                    emit.position = objColliderTransform.position;
                    collisionnable = false;
                    frameCollisionnable = 0;
                }
                else if (layerObj == EnumTagObject.LAYER_RESSORT_B)
                {
                    speedY = forceRessortB;
                    m_fxMgr.playFX(FxPlayer.RESSORT_AB, false);

                    Transform emit = _objMgr.getParticule(ObjMgr.ID_PARTICULE_RESSORT_B);
                    emit.parent = refTransformLevel;
                    emit.position = objColliderTransform.position;
                    collisionnable = false;
                    frameCollisionnable = 0;
                }
                else if (layerObj == EnumTagObject.LAYER_RESSORT_C)
                {
                    speedY = forceRessortC;
                    m_fxMgr.playFX(FxPlayer.RESSORT_C, false);

                    Transform emit = _objMgr.getParticule(ObjMgr.ID_PARTICULE_RESSORT_C);
                    emit.parent = refTransformLevel;
                    emit.position = objColliderTransform.position;
                    collisionnable = false;
                    frameCollisionnable = 0;
                }
                myRigidbody.velocity = Vector3.zero;
                StateJump(true);
                frameSinceSaut = 0;
            }
        }
    }


    /// <summary>
    /// Ignored during immunity. Only the first contact point is examined, since every path through
    /// the loop returns. The checks run in this order: enemy stomp, ground (upward normal above
    /// 0.2), enemy side hit, and finally any other contact, which cancels vertical speed.
    /// </summary>
    void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionnable == false)
        {
            return;
        }

        GameObject objToMove = collisionInfo.gameObject;
        Transform objToMoveTransform = objToMove.transform;

        int layerObj = objToMove.layer;
        foreach (ContactPoint contact in collisionInfo.contacts)
        {
            float pointDirection = Vector3.Dot(contact.normal, Vector3.up);
            if (layerObj == EnumTagObject.LAYER_ENEMY)
            { // on ajoute case monstre car pointDirection ne renvoi pas les bonnes valeurs à partir d'une certaine hauteur
                // A stomp requires being more than 0.8 above the enemy or, while attacking, a
                // contact facing up. The bounce uses forceRebond and plays the jump animation from
                // nbJump 0, then sets nbJump 1 with canDoubleJump true, so the next jump is a
                // double jump.
                if ((isAttacking == false && myTransform.position.y > objToMoveTransform.position.y + 0.8f) || (isAttacking == true && pointDirection > 0.3f))
                {
                    myRigidbody.velocity = Vector3.zero;
                    if (usingGravity == true)
                    {
                        myRigidbody.useGravity = false;
                        usingGravity = false;
                    }
                    tempGravityMonte = gravityMonte;
                    tempGravityDescente = gravityDescente;
                    speedY = forceRebond;
                    nbJump = 0;
                    StateJump(false);
                    nbJump = 1;
                    canDoubleJump = true;

                    Transform parentz = objToMoveTransform.parent;

                    Transform emit = _objMgr.getParticule(ObjMgr.ID_PARTICULE_MONSTER_DEATH);
                    emit.parent = refTransformLevel;
                    emit.position = parentz.position + new Vector3(0f, 1.5f, 0f);

                    // The bonus is chosen from the name of the other collider in the first
                    // contact.
                    string nameGameObject = collisionInfo.contacts[0].otherCollider.name;
                    addBonusEnnemi(nameGameObject);

                    AnimationObj anim = parentz.GetComponent<AnimationObj>();
                    if (anim)
                    {
                        anim.enabled = false;
                    }
                    parentz.position = new Vector3(-9999f, -9999f, -9999f);

                    m_fxMgr.playFX(FxPlayer.EXPLOSION_MONSTER, false);
                    return;
                }
            }

            // Same listing and two-step deferral as OnCollisionStay, but with a looser 0.2
            // threshold and no check on rising speed or grounded state.
            if (pointDirection > 0.2f)
            {

                if (layerObj == EnumTagObject.LAYER_STONE_LVL_4)
                {
                    Transform myParent = objToMoveTransform;
                    if (myParent.GetComponent<Rigidbody>())
                    {
                        myParent = objToMoveTransform.parent; // Obligé de faire ça pour les animations d'ou la verif du component rigidbody
                    }
                    myParent.GetComponent<Animation>().Play();
                }
                if (listGameObjCollisionSol.Contains(objToMove) == false)
                {
                    listGameObjCollisionSol.Add(objToMove);
                    notGroundNextUpdate = false;
                    if (frameSinceSaut == -1 || frameSinceSaut > 2)
                    {
                        setIsGround(true);
                    }
                    else
                    {
                        groundNextUpdate = true;
                    }
                }
                return;
            }
            else if (objToMove.layer == EnumTagObject.LAYER_ENEMY)
            { // collision par skate
                // An enemy behind the character in Z is ignored.
                if (myTransform.position.z > objToMoveTransform.position.z)
                {
                    return;
                }

                if (isAttacking == true || isInStar == true)
                {
                    Transform parentz = objToMoveTransform.parent;
                    Transform emit = _objMgr.getParticule(ObjMgr.ID_PARTICULE_MONSTER_DEATH);
                    emit.parent = refTransformLevel;
                    emit.position = parentz.position + new Vector3(0f, 1.5f, 0f);

                    addBonusEnnemi(collisionInfo.gameObject.name);

                    AnimationObj anim = parentz.GetComponent<AnimationObj>();
                    if (anim)
                    {
                        anim.enabled = false;
                    }
                    parentz.position = new Vector3(-9999f, -9999f, -9999f);

                    m_fxMgr.playFX(FxPlayer.EXPLOSION_MONSTER, false);
                    return;
                }
                else
                {
                    // Mirrors the Update respawn, but with +7 in 3D outside level 3, and in 2D x 0
                    // with absolute y 12 or 18 keeping the current z. It also starts immunity so
                    // the same enemy cannot hit again at once. With no life left, it marks the
                    // reset screen shown before the object is destroyed.
                    if (alive == true)
                    {
                        if ((LifeMgr.getNbLife() > 0 || isTuto == true))
                        {

                            Transform emit = _objMgr.getParticule(ObjMgr.ID_PARTICULE_DEATH_PLAYER);
                            emit.parent = refTransformLevel;
                            emit.position = myTransform.position + new Vector3(0f, 0.7f, 0f);

                            justDead = true;
                            if (isTuto == false)
                            {
                                LifeMgr.decrLife();
                            }
                            else
                            {
                                _dataLevel.mortInZone(currentZone);
                                idPlayerTuto += 1;
                            }
                            canDoubleJump = false;
                            nbJump = 0;
                            speedY = 0f;
                            tempGravityMonte = gravityMonte;
                            tempGravityDescente = gravityDescente;
                            myRigidbody.velocity = Vector3.zero;
                            isGround = false;
                            if (m_is3D)
                            {
                                if (nLevel == 3)
                                {
                                    myTransform.localPosition = positionBase + new Vector3(0f, 11, 0);
                                }
                                else
                                {
                                    myTransform.localPosition = positionBase + new Vector3(0f, 7, 0);
                                }
                            }
                            else
                            {
                                if (nLevel == 3)
                                {
                                    myTransform.localPosition = new Vector3(0f, 12f, myTransform.localPosition.z);
                                }
                                else
                                {
                                    myTransform.localPosition = new Vector3(0f, 18f, myTransform.localPosition.z);
                                }
                            }

                            if (usingGravity == true)
                            {
                                myRigidbody.useGravity = false;
                                usingGravity = false;
                            }
                            if (isPlayer1)
                            {
                                if (isInDeltaplane == false)
                                {
                                    instanceItemCurrent.addItemJ1(ItemsCurrent.DELTAPLANE);
                                }
                            }
                            stateDeltaplane = 3;
                            isInDeltaplane = true;
                            timeBeginDeltaplane = 0;
                            collisionnable = false;
                            frameCollisionnable = 0;
                            _dataLevel.getGUILevel().ressucite();
                            m_fxMgr.stopFXLoop();
                            m_fxMgr.playFX(FxPlayer.WELCOME_BACK, false);
                            listGameObjCollisionSol.Clear();
                        }
                        else
                        {

                            stateGame.setResetShow(true);

                            m_fxMgr.stopFXLoop();
                            m_soundMgr.PlayMusicOneShot("loose");
                            alive = false;

                            Transform emit = _objMgr.getParticule(ObjMgr.ID_PARTICULE_DEATH_PLAYER);
                            emit.parent = refTransformLevel;
                            emit.position = myTransform.position + new Vector3(0f, 0.7f, 0f);

                            GameObject.Destroy(gameObject);
                            m_scoreInst.endLevel(nLevel);
                            if (isPlayer1 && has2Joueur == false)
                                DataPlayer.Instance.majAchievment();
                        }
                        collisionnable = false;
                        frameCollisionnable = 0;
                        return;
                    }
                }
            }
            // Contacts that reach this point face upward by at most 0.2, such as walls and
            // ceilings, so vertical speed is cancelled.
            if (pointDirection < 0.7f)
            {
                speedY = 0;
            }
            return;
        }
    }

    /// <summary>
    /// For example, three quick bananas play BANANE+1, +2 and +3. After +8 the sequence wraps to
    /// +1, and Update resets it to +1 after 2 s without a banana.
    /// </summary>
    void playSoundBanane()
    {
        m_fxMgr.playFX(FxPlayer.BANANE + currentSoundBanane, false);
        currentSoundBanane += 1;
        if (currentSoundBanane > nbBanane)
        {
            currentSoundBanane = 1;
        }
        currentTimeLastBanane = 0;
    }

    /// <summary>
    /// Ignored while already attacking or before init has cached the animation, and any flight ends
    /// first. During a double jump the clip is left alone, so only the spin and particle show;
    /// otherwise isGround picks attack-run or attack-jump. Update ends the attack after
    /// timeTotalAttack.
    /// </summary>
    public void Attack()
    {
        if (isAttacking)
            return;
        if (componentAnimation == null)
            return;
        if (isInDeltaplane)
        {
            StopVolDeltaplane();
        }
        if (isJuky == false)
        {
            m_fxMgr.playFX(FxPlayer.ATTACK_JUKETTE, false);
        }
        else
        {
            m_fxMgr.playFX(FxPlayer.ATTACK_JUKY, false);
        }
        particleAttack.SetActiveRecursively(true);
        isAttacking = true;
        timeCurrentAttack = 0;
        if (componentAnimation.clip != AnimDoubleJump)
        {
            componentAnimation.Rewind();
            if (isGround)
                componentAnimation.clip = AnimAttackRun;
            else
                componentAnimation.clip = AnimAttackJump;
            componentAnimation.Play();
        }
    }

    /// <summary>
    /// Does nothing before Start has cached the transform. isTransition3D2D is set only by a
    /// 3D-to-2D change and is cleared by the next call. Returning to 3D above y 6 starts a tier-3
    /// glide with custom motion.
    /// </summary>
    public void isZone3D(bool is3D)
    {
        if (myTransform == null)
            return;

        isTransition3D2D = false;

        if (is3D == false && m_is3D == true)
        {
            isTransition3D2D = true;
            if (has2Joueur == true)
            {
                isFront = frontNextTime2D;
                frontNextTime2D = !frontNextTime2D;
            }
            if (isInDeltaplane == true && nLevel != 3)
            {
                StopVolDeltaplane();
            }
        }
        if ((is3D == true) && (m_is3D == false))
        {
            if (myTransform.localPosition.y > 6f)
            {
                if (usingGravity == true)
                {
                    myRigidbody.useGravity = false;
                    usingGravity = false;
                }
                if (isPlayer1)
                {
                    if (isInDeltaplane == false)
                    {
                        instanceItemCurrent.addItemJ1(ItemsCurrent.DELTAPLANE);
                    }
                }
                stateDeltaplane = 3;
                isInDeltaplane = true;
                timeBeginDeltaplane = 0;
            }
        }
        if (m_is3D == false)
        {
            if (_collisionPlateTraverse != null)
            {
                _collisionPlateTraverse.activeCollider();
            }
        }
        else if (_collisionPlateTraverse != null)
        {
            _collisionPlateTraverse.desactiveCollider();
        }
        m_is3D = is3D;
    }

    public bool getIsZone3D()
    {
        return m_is3D;
    }

    /// <summary>
    /// Each call flips the pause state, so calls must come in pairs. While paused, the update
    /// methods return early, the rigidbody sleeps and every animation state runs at speed 0.
    /// </summary>
    void OnPauseGame()
    {
        inPause = !inPause;
        if (inPause)
        {
            myRigidbody.Sleep();
            if (componentAnimation)
            {
                foreach (AnimationState state in componentAnimation)
                {
                    state.speed = 0f;
                }
            }
        }
        else
        {
            myRigidbody.WakeUp();
            if (componentAnimation)
            {
                foreach (AnimationState state in componentAnimation)
                {
                    state.speed = 1f;
                }
            }
        }
    }


    /// <summary>
    /// Repeated values are ignored. Otherwise the distance goes to the score and, in single-player,
    /// the distance and current score go to the achievements.
    /// </summary>
    public void setDistance(int distance)
    {
        if (m_distance == distance)
        {
            return;
        }
        m_distance = distance;
        m_scoreInst.setDistance(m_distance);


        if (_achievmentLvl != null && has2Joueur == false)
        {
            _achievmentLvl.setCurrentDistance(distance);
            _achievmentLvl.setScoreTotal(m_scoreInst.getScore());
        }
    }

    /// <summary>
    /// Matches the name by substring in the listed order, and the first match wins. An unmatched
    /// name adds nothing, but it still refreshes the score bonus and counts a kill for
    /// achievements.
    /// </summary>
    void addBonusEnnemi(string nameGameObject)
    {
        if (nameGameObject.IndexOf("Enemy_1_A", System.StringComparison.Ordinal) != -1)
        {
            m_bonus += BonusItem.enemy_1_A;
        }
        else if (nameGameObject.IndexOf("Enemy_1_B", System.StringComparison.Ordinal) != -1)
        {
            m_bonus += BonusItem.enemy_1_B;

        }
        else if (nameGameObject.IndexOf("Enemy_1_C", System.StringComparison.Ordinal) != -1)
        {
            m_bonus += BonusItem.enemy_1_C;
        }
        else if (nameGameObject.IndexOf("Enemy_2_A", System.StringComparison.Ordinal) != -1)
        {
            m_bonus += BonusItem.enemy_2_A;
        }
        else if (nameGameObject.IndexOf("Enemy_2_B", System.StringComparison.Ordinal) != -1)
        {
            m_bonus += BonusItem.enemy_2_B;
        }
        else if (nameGameObject.IndexOf("Enemy_2_C", System.StringComparison.Ordinal) != -1)
        {
            m_bonus += BonusItem.enemy_2_C;
        }
        else if (nameGameObject.IndexOf("Enemy_2_D", System.StringComparison.Ordinal) != -1)
        {
            m_bonus += BonusItem.enemy_2_D;
        }

        m_scoreInst.setBonus(m_bonus);
        if (_achievmentLvl != null && has2Joueur == false)
        {
            _achievmentLvl.killOneMoreEnemy();
        }
    }

    /// <summary>
    /// Receives a side probe's contact object, whose parent is the enemy that gets removed; the
    /// method does nothing unless the character is attacking or under a star.
    /// </summary>
    public void collisionSideEnnemi(GameObject objToMove)
    {
        // Collision Monstre.

        if (isAttacking || isInStar)
        {
            objToMove = objToMove.transform.parent.gameObject;

            Transform emit = _objMgr.getParticule(ObjMgr.ID_PARTICULE_MONSTER_DEATH);
            emit.parent = refTransformLevel;
            emit.position = objToMove.transform.position + new Vector3(0f, 1.5f, 0f);

            addBonusEnnemi(objToMove.name);

            AnimationObj anim = objToMove.GetComponent<AnimationObj>();
            if (anim)
            {
                anim.enabled = false;
            }
            objToMove.transform.position = new Vector3(-9999f, -9999f, -9999f);

            m_fxMgr.playFX(FxPlayer.EXPLOSION_MONSTER, false);
        }
    }

    /// <summary>
    /// Immediate game over with no lives check. Unlike the collision and fall paths, it does not
    /// update achievements or the reset flag.
    /// </summary>
    public void killTheMonkey()
    {
        Transform emit = _objMgr.getParticule(ObjMgr.ID_PARTICULE_DEATH_PLAYER);
        emit.parent = refTransformLevel;
        emit.position = myTransform.position + new Vector3(0f, 0.7f, 0f);

        m_fxMgr.stopFXLoop();
        m_soundMgr.PlayMusicOneShot("loose");
        Destroy(gameObject);
        alive = false;
        m_scoreInst.endLevel(nLevel);
    }

    /// <summary>
    /// With no CollisionLeft child found, the method returns true.
    /// </summary>
    public bool hasObjLeft()
    {
        if (collisionSideLeft == null)
        {
            return true;
        }
        return collisionSideLeft.getHasCollisionSide();
    }

    /// <summary>
    /// With no CollisionRight child found, the method returns true.
    /// </summary>
    public bool hasObjRight()
    {
        if (collisionSideRight == null)
        {
            return true;
        }
        return collisionSideRight.getHasCollisionSide();
    }
}
