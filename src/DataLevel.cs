/*
 * Runs a level that scrolls forward along z. Each FixedUpdate moves the players, the camera, the
 * optional translate object and the super enemy forward by the current speed. Update adds zones
 * ahead of the players and deletes them behind, recycles the left and right decor blocks, and
 * takes speed and 2D/3D mode from the zone under the players. Zone labels come from TestGame, or
 * in the tutorial from a queue that mortInZone extends. Nothing moves until the loading menu
 * reports loaded. Once every player is dead, speed falls to zero over timeDeadToMenuEnd seconds
 * and then the end-level menu is added.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Zone root objects are parented to this component's transform, so it must sit on the level object
/// that carries the zones.
/// </summary>
public class DataLevel : MonoBehaviour {

	//manage the current zone
	private ZoneMgr						m_zoneMgr;

	//current depth position of the define z world
	private int							currentZ;	
	//max value of the current zone
	private int							zMaxCurrent;
	//current zone data
	private DataZone					currentZone;
	//zone displayed
	private List<DataZone>				m_lstZoneDisplayed;

	private StateGame					stateGame;

	//the decor background
	public List<GameObject>				decorSideLeft;
	private List<GameObject>			decorSideRight;

	private DecorMgr					m_decorMgr;
	private EnvRockLvl3Mgr				m_decorLvl3;

	private GameObject					objDecor;

	private Transform					transDecorLeft;
	private Transform					transDecorRight;

	//the z position used to know when we must regenerate a new side
	private int							ZToAddDecor				= 0;

	/// <summary>
	/// Speed in units per second. It is replaced by the zone speed on each zone name change and set
	/// to 0 while paused.
	/// </summary>
	public float						coeffTranslateLevel		= 8f;
	/// <summary>
	/// Speed used once all players are dead: it starts at the last live speed and falls linearly to
	/// zero.
	/// </summary>
	private float						coeffTranslateLevelDead	= 8f;
	private float						coeffTranslateLevelTemp	= 8f;

	//the transform use to translate all elements from the level
	private Transform					transformToTranslateLevel;

	//the depth for accessing the player
	private int profondeurChamp				= 14;
	private int profondeurChampMobile		= 14;
	private int profondeurChampDesktop 		= 20;

	//the z position used to know when we must regenerate a new side
	private int ZToTestDecor				= 20;
	
	//list player
	public Player [] 					m_listPlayer;
	//gui
	public GUILevel						m_guiLevel;
	//if zone in pause
	private bool 						inPause		=	false;
	
	private string						currentNameZone		=	string.Empty;

	//object win banana
	private RotationBananeMgr 			m_rotationBananeMgr;
	private float						speedRotateBanane 	= 	100f;

	//end level
	private bool 						allPlayerAreDead;
	/// <summary>
	/// Seconds since all players died; set to -1 after the end menu is shown so the countdown runs
	/// only once.
	/// </summary>
	private float						timeBeginDead;
	private float 						timeDeadToMenuEnd	= 	3f;

	/// <summary>
	/// Makes the very first zone build create two zones instead of one.
	/// </summary>
	private bool 						first				= true;

	//audio manager
	private bool 						musicIsLaunched;

	//bool to know if begin level
	private bool 						isLoading			= false;

	public bool 						displayEndLevel		= false;
	private TestGame					_testGame;

	// tuto 
	private bool						isTuto 				= false;
	/// <summary>
	/// Queue of tutorial zone labels: it starts as "1" to "5", and mortInZone appends labels.
	/// </summary>
	private List<string>				arrayListZoneTuto	;
	private string						lastZoneTuto 		= string.Empty;
	private int							idZoneTuto 			= -1;
	/// <summary>
	/// After the tutorial queue runs out, comptCurrentEnd counts up to comptMaxEnd seconds, then
	/// sceneLevel1 is loaded.
	/// </summary>
	private bool 						isEnd				= false;
	private float						comptCurrentEnd		= 0f;
	private float 						comptMaxEnd			= 5f;
	/// <summary>
	/// Resource folder prefix: "LOW" on mobile.
	/// </summary>
	private string						prefixe				= "HIGH";

	// tuto gui
	public Texture[] 					arrayTextureTuto	;
	public Rect[] 						arrayRectTuto		;	
	public int 							imgToDisplay		= -1;
	public bool 						displayImgTUTO		= false;

	//display loading
	public MenuLoadingLevel				_menuLoadingLevel;

	//super Ennemy
	private SuperEnnemy					_superEnnemy;

	//chain : part of level key
	private float						beginTimeToKillMonkey = 0f;
	private float						timeMaxToKillMonkey = 3f;
	private bool						hasToKillMonkey = false;
	private bool 						gameMulti = false;

	//sound manager
	private SoundMgr					_soundMgr;

	//component tuto
	private	ComponentTuto				componentTuto ; 

	private MenuEndLevelGameObj			_menuEndLevelGameObj;
	public bool 						guiIsLoaded;
	public bool							displayGUI = false;

	//position gameobject camera
	private Transform					_camera;

	//position of players
	private Transform					transP1;
	private Transform					transP2;

	/// <summary>
	/// Total distance travelled, built up in FixedUpdate and copied to staticDistanceLevel.
	/// </summary>
	private float 						positionZ				= 0f;
	//transform use for case when all players are dead
	private Transform 					objTranslate;

	//transform use to attach the super ennemy
	private Transform					transSuperEnnemy;

	void Awake()
	{
		useGUILayout					= false; //U4 Bug Fix : Set this to false

		profondeurChamp					=	profondeurChampDesktop; 
		if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			profondeurChamp				=	profondeurChampMobile; 
			prefixe						= "LOW";
		}
		
		_camera							=	GameObject.Find("GameObjectTransformCamera").transform;

		_soundMgr						=	GameObject.Find("GameObjectTransformCamera/Main Camera").GetComponent<SoundMgr>();

		// Motion builds up from zero, so the camera rig starts at the origin.
		_camera.position				=	Vector3.zero;

		ChoixPlayer.PLAYER_LAST_IN_LIFE	=	0;

		StateCurrentZone.currentZoneIs3D	=	true;

		_testGame						=	GameObject.Find("GameObjectStateGame").GetComponent<TestGame>();

		// The enemy hangs under an empty parent; FixedUpdate moves that parent, and a 3D-to-2D
		// switch sets it to the current distance.
		GameObject objSuperEnnemy					= 	Instantiate(Resources.Load(prefixe+"/Prefab/Models/Objects/Enemies/Super_Enemy")) as GameObject;
		transSuperEnnemy							=	new GameObject("objEnnemy").transform;
		transSuperEnnemy.position					= 	Vector3.zero;
		objSuperEnnemy.transform.parent				=	transSuperEnnemy;
		_superEnnemy								=	objSuperEnnemy.GetComponent<SuperEnnemy>();

		m_rotationBananeMgr		=	RotationBananeMgr.Instance;

		m_zoneMgr				=	new ZoneMgr();
		m_lstZoneDisplayed		=	new List<DataZone>(4);
		// Two fixed slots; a null second slot means a one-player game.
		m_listPlayer			=	new Player[2];
		_menuLoadingLevel		=	GameObject.Find("GameObjectLoading").GetComponent<MenuLoadingLevel>();
	}

	void Start ()
	{
		isLoading				= 	false;
		displayEndLevel			=	false;

		allPlayerAreDead		=	false;
		timeBeginDead			=	0f;

		GameObject tempGo		=	GameObject.Find("GameObjectTranslateLevel");

		if(tempGo)	objTranslate	=	tempGo.transform;

		coeffTranslateLevel		=	8f;

		ItemsCurrent.Instance.reset();

		transformToTranslateLevel	= 	this.gameObject.transform;

		stateGame				=	RefStateGame.Instance.getRefStateGame();

		// The tutorial is the scene whose state name is sceneLevel0.
		isTuto					=	stateGame.getCurrentState() == "sceneLevel0";

		m_guiLevel				=	new GUILevel(isTuto,this);
		
		if(isTuto)
		{
			DataPlayer.Instance.tutoDone();
			DataPlayer.Instance.majAchievment();

			arrayListZoneTuto		= new List<string>(5);

			arrayListZoneTuto.Add("1");
			arrayListZoneTuto.Add("2");
			arrayListZoneTuto.Add("3");
			arrayListZoneTuto.Add("4");
			arrayListZoneTuto.Add("5");

			arrayTextureTuto		= 	new Texture[5];

			for(int i=0;i<5;++i){				
				arrayTextureTuto[i]	=	Resources.Load(prefixe+"/ImgGUI/Tuto_"+(i+1))	as Texture; 				
			}

			Ratio _ratio			=	Ratio.Instance;
			arrayRectTuto			=	new Rect[5];			
			// Each rect centres a scaled texture on a point, e.g. width 1000, texture 200, coeff
			// 1: x = 500-100 = 400. Slot 1 is centred at three quarters of the width, slot 2 at
			// one quarter; slots 3 and 4 copy slot 1's Rect value.
			arrayRectTuto[0]		=	new Rect(Screen.width*0.5f-arrayTextureTuto[0].width*_ratio.getCoeff()*0.5f, Screen.height*0.5f-arrayTextureTuto[0].height*_ratio.getCoeff()*0.5f ,arrayTextureTuto[0].width*_ratio.getCoeff(),arrayTextureTuto[0].height*_ratio.getCoeff());
			arrayRectTuto[1]		=	new Rect(Screen.width*0.75f-arrayTextureTuto[1].width*_ratio.getCoeff()*0.5f, Screen.height*0.5f-arrayTextureTuto[1].height*_ratio.getCoeff()*0.5f ,arrayTextureTuto[1].width*_ratio.getCoeff(),arrayTextureTuto[1].height*_ratio.getCoeff());
			arrayRectTuto[2]		=	new Rect(Screen.width*0.25f-arrayTextureTuto[2].width*_ratio.getCoeff()*0.5f, Screen.height*0.5f-arrayTextureTuto[2].height*_ratio.getCoeff()*0.5f ,arrayTextureTuto[2].width*_ratio.getCoeff(),arrayTextureTuto[2].height*_ratio.getCoeff());

			arrayRectTuto[3]		=	arrayRectTuto[1];
			arrayRectTuto[4]		=	arrayRectTuto[3];

			componentTuto			 =	this.gameObject.AddComponent<ComponentTuto>();			
		}

		currentZ				= 	3;

		gameMulti			= false;
		GameObject goTemp;

		goTemp					= 	GameObject.Find("player1");
		if(goTemp){				transP1 		=	goTemp.transform; 	m_listPlayer[0]	=	goTemp.GetComponentInChildren<Player>();		}

		goTemp					= 	GameObject.Find("player2");
		// Only finding player2 enables gameMulti and the last-survivor countdown.
		if(goTemp){				transP2 		=	goTemp.transform; 	m_listPlayer[1]	=	goTemp.GetComponentInChildren<Player>();		gameMulti=true;	}
			
		// sceneLevel3 uses the rock manager instead of side decor blocks.
		if(stateGame.getCurrentState() != "sceneLevel3")
		{
			decorSideLeft			= 	new List<GameObject>();
			decorSideRight			= 	new List<GameObject>();

			m_decorMgr				= 	new DecorMgr(stateGame.getCurrentState());

			int nbDecorModel = 5;
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				nbDecorModel = 4;
			}

			// Each pass places a right block (j=-1) and a left block (j=1) at the same z, then
			// moves 20 on: five pairs cover z 0 to 80 on desktop, four pairs 0 to 60 on mobile.
			for(int i=0;i<nbDecorModel ;++i)
			{
				for(int j=-1;j<2;j+=2)
				{
					GameObject go			=	m_decorMgr.getNewBlocDecor(j==-1);			
					Transform  transTemp	=	go.transform;
					transTemp.localPosition	=	new Vector3(transTemp.localPosition.x, 0f, 	(float) ZToAddDecor);
					if(j==-1){	decorSideRight.Add(go);	}
					else{	decorSideLeft.Add(go);	}
				}
				ZToAddDecor 			+=  20;
			}					
		}
		else
		{
			m_decorLvl3				=	new EnvRockLvl3Mgr();	
		}
		
		if(m_listPlayer[1]== null)
		{
			LifeMgr.initLife1Joueur();
		}
		else
		{
			LifeMgr.initLife2Joueur();
		}
	}
	public float getCoeffTranslateLevel()
	{
		if(!allPlayerAreDead)			return coeffTranslateLevel;
		else							return coeffTranslateLevelDead;
	}
	public GUILevel	getGUILevel()
	{
		return m_guiLevel;
	}
	public ZoneMgr	getZoneMgr()
	{
		return m_zoneMgr;
	}
	void FixedUpdate()
	{	
		// Movement waits while paused and until the loading menu has finished.
		if(inPause)				return;

		if(!guiIsLoaded)		return;
		
		float coeff				=	coeffTranslateLevel;
		if(allPlayerAreDead)		coeff			=	coeffTranslateLevelDead;

		Vector3 vTranslateLevel	= new Vector3(0f,0f,coeff*Time.deltaTime);

		transP1.position			+=	vTranslateLevel;
		if(transP2!=null)			transP2.position			+=	vTranslateLevel;
		_camera.position		+=	vTranslateLevel;

		// positionZ grows by the same amount as the moved transforms, so it tracks distance.
		positionZ				+=	coeff*Time.deltaTime;
		staticDistanceLevel._distanceLevel	=	positionZ;
		if(objTranslate)		objTranslate.position			+=	vTranslateLevel;
		transSuperEnnemy.position	+= vTranslateLevel;

	}
	void OnGUI()
	{		
		if(!guiIsLoaded)
		{			
			return;
		}
		if(!displayEndLevel)  m_guiLevel.displayGUI();
	}
	void Update ()
	{

		if(!guiIsLoaded)
		{	
			// Loading is polled before the pause check, so it finishes even while paused.
			guiIsLoaded		=	_menuLoadingLevel.getIsLoaded();
		}
		if(inPause) return;

		if(isTuto)
		{  
			if(isEnd)
			{				
				if(comptCurrentEnd > comptMaxEnd)
				{
					// The tutorial ends only once isEnd is set and the countdown passes
					// comptMaxEnd; mortInZone clears isEnd.
					Destroy(componentTuto);
					stateGame.loadLevel("sceneLevel1");
					return;
				}else{
					comptCurrentEnd	+=	Time.deltaTime;
				}
			}			
		}else{
			m_guiLevel.UpdateInfo();
		}		

		if(gameMulti && !hasToKillMonkey)
		{
			int nblivePlayer		= 0;
			for(int i=0;i<2;++i){
				if(m_listPlayer[i] != null && m_listPlayer[i].getIsAlive())
				{
					nblivePlayer++;
				}
			}			
			// Counting exactly one survivor starts the countdown once; the flag stops recounting
			// until it is cleared.
			if(nblivePlayer==1) 
			{
				hasToKillMonkey	=	true;
				beginTimeToKillMonkey	=	0f;
			}
		}
		if(hasToKillMonkey)
		{
			beginTimeToKillMonkey	+=	Time.deltaTime;
			if(beginTimeToKillMonkey > timeMaxToKillMonkey)
			{
				for(int i=0;i<2;++i){
					if(m_listPlayer[i] != null && m_listPlayer[i].getIsAlive())
					{
						m_listPlayer[i].killTheMonkey();
						hasToKillMonkey	=	false;
						break;
					}
				}	
			}
		}

		if(!musicIsLaunched && _menuLoadingLevel.getIsLoaded())
		{
			GameObject.Find("GameObjectTransformCamera/Main Camera").GetComponent<SoundMgr>().PlayMusicOneShot("start");
			musicIsLaunched	=	true;
		}
		m_rotationBananeMgr.IncrAngle(speedRotateBanane*Time.deltaTime);
		
		float trans_z =	-positionZ;

		// Truncates the distance: positionZ 12.7 gives trans_z -12.7, then -12, so i_z is 12.
		int	i_z = -(int) trans_z;
		for(int i=0;i<2;++i)
		{
			if(m_listPlayer[i] != null){	m_listPlayer[i].setDistance(i_z);			}
		}		
		
		if(currentZone==null)
		{
		   // With no zone yet, the first frame builds two zones; after that one zone is built each
		   // time the look-ahead reaches zMaxCurrent, e.g. profondeurChamp 20 and zMaxCurrent 60
		   // trigger at i_z 20.
		   displayNewZone();
		   if(first)	
		   {
				displayNewZone();
				first = false;  
		   }
		}
		else if(i_z+(profondeurChamp*2) >= zMaxCurrent)
			displayNewZone();
		
	
		// The oldest zone goes once i_z passes its global end by more than 6, e.g. end 40 is
		// removed at i_z 47.
		if(m_lstZoneDisplayed.Count>0 && -6 > -i_z + m_lstZoneDisplayed[0].getEndZGlobal())
		{
			m_lstZoneDisplayed[0].DeleteZone();
			m_lstZoneDisplayed.RemoveAt(0);

			// If that removal empties the list, a zone is built at once so one is always
			// displayed.
			if(m_lstZoneDisplayed.Count == 0)
				displayNewZone();	
		}
		
		//add the decor background
		float limitDown	=	8f;
		limitDown		=	3.5f;
		
		if(m_decorMgr!=null)
		{
			// 2D zones use a margin of 23, 3D zones 3.5; e.g. profondeurChamp 14 and ZToTestDecor
			// 20 in 3D recycle once distance passes 9.5.
			if((!StateCurrentZone.currentZoneIs3D &&  -trans_z+profondeurChamp >  ZToTestDecor+23)
				|| (StateCurrentZone.currentZoneIs3D &&  -trans_z+profondeurChamp >  ZToTestDecor+limitDown))
			{
				// The oldest pair is deactivated and dropped, and a new pair is placed at
				// ZToAddDecor, so the block count stays the same.
				decorSideLeft[0].active		=	false;
				decorSideRight[0].active	=	false;

				decorSideLeft.RemoveAt(0);
				decorSideRight.RemoveAt(0);

				ZToTestDecor 			+=  20;


				for(int j=-1;j<2;j+=2)
				{
					GameObject go			=	null;				
					go	=	m_decorMgr.getNewBlocDecor(j==-1);
					if(j==-1){	decorSideRight.Add(go);			}
					else{	decorSideLeft.Add(go);			}

					Transform  transTemp	=	go.transform;
					transTemp.localPosition	=	new Vector3(transTemp.localPosition.x, 0f, (float) ZToAddDecor);
				}
				ZToAddDecor 			+=  20;				
			}
		}		   
		if(m_decorLvl3 != null)
		{
			m_decorLvl3.UpdateRock();
		}
		
		//change coefficient
		string nameTemp		=	string.Empty;
		// If no displayed zone spans the test point, the name is empty and the speed falls back to
		// 8.
		float speedTemp		=	8f;

		foreach(DataZone dzTemp in m_lstZoneDisplayed)
		{
			// Picks the first displayed zone containing the point 3 units ahead of positionZ.
			if(dzTemp.getOriginZGlobal() - positionZ <= 3f && dzTemp.getEndZGlobal() - positionZ > 3f)
			{
				nameTemp			=	dzTemp.getName();
				bool is3dOld		=	StateCurrentZone.currentZoneIs3D;
				StateCurrentZone.currentZoneIs3D	=	dzTemp.getIs3D();
				speedTemp			=	dzTemp.getSpeed();

				// Going from 3D into 2D starts the super enemy at the current distance, plays its
				// music and GUI animation, and plays the transition effect on the first player
				// that has one.
				if(is3dOld && !StateCurrentZone.currentZoneIs3D)
				{	
					_superEnnemy.beginAnimEnnemy();
					transSuperEnnemy.position	= new Vector3(0,0,positionZ);
					_soundMgr.PlayMusicOneShot("SuperMonster");
					m_guiLevel.displayAnim2D();

					if(m_listPlayer[0] && m_listPlayer[0].getFxPlayer()!=null)		m_listPlayer[0].getFxPlayer().playFX(FxPlayer.TRANS_3D_2D);
					else if(m_listPlayer[1] && m_listPlayer[1].getFxPlayer()!=null)	m_listPlayer[1].getFxPlayer().playFX(FxPlayer.TRANS_3D_2D);
				}
				else if(!is3dOld && StateCurrentZone.currentZoneIs3D && m_listPlayer[0].getFxPlayer()!=null)
				{
					if(m_listPlayer[0])				m_listPlayer[0].getFxPlayer().playFX(FxPlayer.TRANS_2D_3D);
					else if(m_listPlayer[1]&& m_listPlayer[1].getFxPlayer()!=null)	m_listPlayer[1].getFxPlayer().playFX(FxPlayer.TRANS_2D_3D);
				}
				break;
			}
		}
		if(nameTemp!=currentNameZone)
		{	
			// The first named zone sets speed quietly; later entries into zone "51" show either
			// the zone banner (same speed) or the speed-up notice.
			if(currentNameZone != string.Empty)
			{
				if(nameTemp == "51")
				{
					if(coeffTranslateLevel== speedTemp)
					{	m_guiLevel.beginZone51(); }
					else
					{
						m_guiLevel.DisplaySpeedingUp();
						if(m_listPlayer[0] && m_listPlayer[0].getFxPlayer()!=null) m_listPlayer[0].getFxPlayer().playFX(FxPlayer.SPEED_UP);
						else if(m_listPlayer[1] && m_listPlayer[1].getFxPlayer()!=null) m_listPlayer[1].getFxPlayer().playFX(FxPlayer.SPEED_UP);
					}
				}
			}
			currentNameZone 		=	nameTemp;
			// Speed and 3D state reach the players only when the zone name changes.
			coeffTranslateLevel 	= 	speedTemp;
			bool changeAnim			=	true;
			for(int i=0;i<2;++i){
				if(m_listPlayer[i]==null) continue;
					m_listPlayer[i].isZone3D(StateCurrentZone.currentZoneIs3D);
					
					if(isTuto){
						m_listPlayer[i].setCurrentNameZone(currentNameZone);	
						
						// Any tutorial zone other than "6" resets idZoneTuto to 0, records the
						// player's tutorial id and hides the image. In "6" the image shows, and
						// the banner is skipped if the id has not changed.
						if(currentNameZone!="6"){ 
						   idZoneTuto = 0; 
						   m_listPlayer[i].oldPlayerTuto	=	m_listPlayer[i].getIdPlayerTuto();
						   changeAnim						=	false;
						   displayImgTUTO					= 	false;
						}
						else{
							displayImgTUTO					= 	true;
							if(m_listPlayer[i].oldPlayerTuto !=  m_listPlayer[i].getIdPlayerTuto()) changeAnim = false;
						}
					}					
			}
			if(isTuto && changeAnim && idZoneTuto>-1)
			{
				m_guiLevel.beginZone51();
			}			
		}

		//check is all player are dead
		if(!allPlayerAreDead)
		{	
			//check if min 1 player is alive
			for(int i=0;i<2;++i)
			{
				// While anyone is alive, Update returns here after recording the last live
				// player's index and character constant.
				if(m_listPlayer[i]!=null && m_listPlayer[i].getIsAlive())
				{	
					ChoixPlayer.PLAYER_LAST_IN_LIFE		=	i;
					if(i==0)ChoixPlayer.PERSO_LAST_IN_LIFE	=	ChoixPlayer.PLAYER_1_MULTI;
					else ChoixPlayer.PERSO_LAST_IN_LIFE	=	ChoixPlayer.PLAYER_2_MULTI;
					return;
				}
			}		
			allPlayerAreDead				=	true;
			timeBeginDead					=	0f;
			// On the frame everyone is found dead, the decay starts from the current speed.
			coeffTranslateLevelDead			=	coeffTranslateLevel;
		}else if(timeBeginDead>=0)
		{	timeBeginDead	+=	Time.deltaTime;

			//calcul speed depend timeBeginDead
			coeffTranslateLevelDead		=	coeffTranslateLevel-(timeBeginDead*coeffTranslateLevel/timeDeadToMenuEnd);
			if(coeffTranslateLevelDead<0) coeffTranslateLevelDead=0;
			if(timeBeginDead > timeDeadToMenuEnd)
			{
				stateGame.LevelIsEnded();
				// Setting -1 stops the timer branch, so LevelIsEnded and the menu setup run once.
				timeBeginDead		=	-1f;

				if(_menuEndLevelGameObj==null)	_menuEndLevelGameObj	=	this.gameObject.AddComponent<MenuEndLevelGameObj>();
				
				displayEndLevel		=	true;
				UIButtonMgr.Instance.hideAllButton();
				UITextMgr.Instance.hideAllButton();
			}
		}		
	}
	
	public void mortInZone(string zone)
	{
		// Appends the zone label unless it equals the last queued label, so one zone is never
		// queued twice in a row.
		if(arrayListZoneTuto.Count == 0 || arrayListZoneTuto[arrayListZoneTuto.Count-1] != zone)
			arrayListZoneTuto.Add(zone);
		
		// Clearing isEnd cancels a running tutorial end countdown.
		isEnd = false;		
	}
	
	/// <summary>
	/// Chooses the next zone label, fetches its DataZone, gives it a root object at currentZ and
	/// displays it; the first call also tells the loading menu the level is ready.
	/// </summary>
	private void displayNewZone()
	{
		string 	nameZone	=	string.Empty;
		float speedZone 	= 0f;

		if(!isTuto)
		{			
			nameZone			=	_testGame.getZone(out speedZone);

		}else{
			// The tutorial alternates zone "6" with queued zones. On entering "6", imgToDisplay is
			// the head of the queue parsed as an int.
			if(lastZoneTuto != "6")
			{
				nameZone		=	"6";
				lastZoneTuto	=	"6";
				if(arrayListZoneTuto.Count>0)
				{
					imgToDisplay	=	int.Parse(arrayListZoneTuto[0]);
				}else{
					imgToDisplay	=	-1;
				}

			}else
			{
				if(arrayListZoneTuto.Count>0)
				{	
					isEnd			= false;
					nameZone 		=	arrayListZoneTuto[0];
					arrayListZoneTuto.RemoveAt(0);
				}else{
					// With the queue empty, the end countdown starts once and zone "6" keeps
					// repeating.
					if(!isEnd){
						 isEnd = true;
						 comptCurrentEnd = 0;
					 }
					 nameZone		=	"6";
				}
				lastZoneTuto		=	nameZone;
			}
			speedZone 			= 	8f;
		}
		DataZone currentDataZone	=	m_zoneMgr.getZoneByLabel(nameZone);
		currentDataZone.setSpeed(speedZone);
		currentZone 				=	currentDataZone;

		GameObject go				= new GameObject(currentDataZone.getName());
		go.transform.parent			= 	transformToTranslateLevel;				
		// The root's world z adds currentZ to the parent's z.
		go.transform.position		= 	new Vector3(0f,0f,currentZ+(transformToTranslateLevel.position.z));

		m_lstZoneDisplayed.Add(currentZone);
		currentDataZone.setGameObjectZone(go);
		currentDataZone.display();

		int profondeur				=	currentDataZone.getProfondeurZ();
		// Both counters grow by the same depth, so zMaxCurrent stays 3 below currentZ.
		zMaxCurrent					+=	profondeur ;
		currentZ					+=	profondeur;

		if(!isLoading){						_menuLoadingLevel.levelGameIsLoaded();isLoading =true;		}
	}
	
	public void addZone(DataZone zone)
	{	m_zoneMgr.addZone(zone);	}
	
	public bool endLevelIsDisplayed()
	{	return displayEndLevel;	} 
	
	
	//PAUSE
	void OnPauseGame()
	{
		// Each call toggles pause; speed is saved and zeroed on entry, then restored on exit.
		inPause	=	!inPause;
		if(inPause)
		{
			coeffTranslateLevelTemp	=	coeffTranslateLevel;
			coeffTranslateLevel		=	0;
		}else{
			coeffTranslateLevel		=	coeffTranslateLevelTemp;	
		}
	}
}
