/*
 * Shows the stats and achievements screen for the last level played. Start reads the level name
 * and player mode, loads that level's best score, best distance and achievement list, and turns
 * fractional layout values into pixel rectangles scaled by the Ratio coefficient. OnGUI then
 * handles drag scrolling of the achievement list, draws the signs and texts, and polls two
 * buttons. The leaderboard button logs in and opens a dashboard. The back button returns to the
 * level menu. Start must run before OnGUI, because OnGUI relies on the rectangles, styles and
 * button that Start builds.
 */
using System;
using UnityEngine;
using System.Collections;
using Gree;

public class MenuStats : MonoBehaviour
{
	private Rect _rectSignStat;
	private Texture _textureSignStat;
	/// <summary>
	/// Starts as a fraction of the screen size. Start replaces it with the pixel top-left corner of
	/// the centred sign.
	/// </summary>
	private Vector2 _positionSignStat = new Vector2(0.5f, 0.1953125f);

	private Rect _rectSignAchievment;
	private Texture _textureSignAchievment;
	private Vector2 _positionSignAchievment = new Vector2(0.5234375f, 0.765625f);

	/// <summary>
	/// Fraction of the stats sign's width and height. Start turns it into a pixel position inside
	/// that sign.
	/// </summary>
	private Vector2 m_positionTexte2 = new Vector2(0.15f, 0.52f);
	private string texte2 = string.Empty;
	private Vector2 sizeText2;

	private string texte4 = string.Empty;
	private float sizeYTexte4;
	/// <summary>
	/// Fraction of the stats sign's height at which the score row is drawn.
	/// </summary>
	private float yPosTexte4 = 0.43f;

	private string texte6 = "0";
	private float sizeYTexte6;
	private float yPosTexte6 = 0.68f;

	private Vector2 m_positionTexte8 = new Vector2(0.83f, 0.54f);
	private string texte8 = "00";
	private Vector2 sizeText8;

	private Texture m_textureMenuBG;

	private Rect rectDisplayBG;
	private Rect rectTextureLeaderboard;

	private Texture m_textureLeaderboard;

	private Texture m_textureAchievmentToDo;
	private Texture m_textureAchievmentDone;

	private int nbAchievement = 0;
	/// <summary>
	/// Vertical scroll offset of the achievement list in pixels. It is 0 or negative, and the drag
	/// code keeps it no lower than -borneMaxDrag.
	/// </summary>
	private float posYBaseAchievement = 0;
	private float posXAchievement;
	private Vector2 sizeOneAchievement;
	private float espaceBetweenAchievement = 5;

	private float borneMaxDrag;

	/// <summary>
	/// Clip area of the achievement list. Start overwrites its position and scales its size, so
	/// these values only seed the width and height.
	/// </summary>
	public Rect rectMasque = new Rect (270, 330, 478, 250);

	/// <summary>
	/// Last pointer y seen during a drag. Each frame's movement is measured from it.
	/// </summary>
	private float posYClickOnMask = 0;
	private bool dragBegin = false;

	private Ratio m_ratio;

	private StateGame _stateGame;
	private DataPlayer m_dataPlayer;

	private int nLevel;

	private bool isPC = true;

	private GUIStyle m_styleLabelBack;
	private GUIStyle m_styleLabelFrontWhite;
	private GUIStyle m_styleLabelFrontRed;
	private GUIStyle m_styleDescAchievment;

	private MasterClient m_masterClient;

	private LstAchievmentLvlBase _achievmentLvl;

	private DisplayBtBack dBtBack;
	private ScriptFondMenu3D _scriptMenu;

	private GUIButton m_buttonLeaderboard;

	private Texture texturePersoChooseLevel;
	private Rect rectPersoChooseLevel;

	// Use this for initialization
	void Start ()
	{
	
		dBtBack = new DisplayBtBack ();
		_scriptMenu = new ScriptFondMenu3D (false);
		_scriptMenu.activate ();

		_stateGame = RefStateGame.Instance.getRefStateGame ();
		m_ratio = Ratio.Instance;
		m_dataPlayer = DataPlayer.Instance;

		// The mode is read once here to choose the one-player or two-player records.
		bool has2join = _stateGame.has2Player ();

		// Any other scene name leaves nLevel at 0, the texts at their defaults and _achievmentLvl
		// null. nbAchievement then stays 0, so the drawing loop never reads the list.
		string strLvl = _stateGame.getLastLevel ();
		if (strLvl == "sceneLevel1") {
			nLevel = 1;
			if (!has2join) {
				texte4 = m_dataPlayer.getBestScoreLvl1 ().ToString ();
				Debug.Log ("best score lvl1 : " + m_dataPlayer.getBestScoreLvl1 ().ToString ());
				texte6 = m_dataPlayer.getBestDistanceLvl1 ().ToString ();
			} else {
				texte4 = m_dataPlayer.getBestScore2PLvl1 ().ToString ();
				Debug.Log ("best score lvl1 2p : " + m_dataPlayer.getBestScore2PLvl1 ().ToString ());
				texte6 = m_dataPlayer.getBestDistance2PLvl1 ().ToString ();
			}
			_achievmentLvl = AchievmentMgr.Instance.getLstAchievmentLvl1 ();
			nbAchievement = _achievmentLvl.getNbAchievment ();
			int i = _achievmentLvl.nAchievmentDone ();
			// In two-player mode the completed count always shows as zero.
			if (has2join) {
				i = 0;
			}
			// Pads to two digits: 7 done gives "07" and 12 gives "12".
			if (i < 10) {
				texte8 = "0" + i;
			} else {
				texte8 = string.Empty + i;
			}
		} else if (strLvl == "sceneLevel2") {
			nLevel = 2;

			if (!has2join) {
				texte4 = m_dataPlayer.getBestScoreLvl2 ().ToString ();
				Debug.Log ("best score lvl1 : " + m_dataPlayer.getBestScoreLvl2 ().ToString ());
				texte6 = m_dataPlayer.getBestDistanceLvl2 ().ToString ();
			} else {
				texte4 = m_dataPlayer.getBestScore2PLvl2 ().ToString ();
				Debug.Log ("best score lvl1 2p : " + m_dataPlayer.getBestScore2PLvl2 ().ToString ());
				texte6 = m_dataPlayer.getBestDistance2PLvl2 ().ToString ();
			}
			_achievmentLvl = AchievmentMgr.Instance.getLstAchievmentLvl2 ();
			nbAchievement = _achievmentLvl.getNbAchievment ();
			int i = _achievmentLvl.nAchievmentDone ();
			if (has2join) {
				i = 0;
			}
			if (i < 10) {
				texte8 = "0" + i;
			} else {
				texte8 = string.Empty + i;
			}
		} else if (strLvl == "sceneLevel3") {
			nLevel = 3;
			if (!has2join) {
				texte4 = m_dataPlayer.getBestScoreLvl3 ().ToString ();
				Debug.Log ("best score lvl1 : " + m_dataPlayer.getBestScoreLvl3 ().ToString ());
				texte6 = m_dataPlayer.getBestDistanceLvl3 ().ToString ();
			} else {
				texte4 = m_dataPlayer.getBestScore2PLvl3 ().ToString ();
				Debug.Log ("best score lvl1 2p : " + m_dataPlayer.getBestScore2PLvl3 ().ToString ());
				texte6 = m_dataPlayer.getBestDistance2PLvl3 ().ToString ();
			}
			_achievmentLvl = AchievmentMgr.Instance.getLstAchievmentLvl3 ();
			nbAchievement = _achievmentLvl.getNbAchievment ();
			int i = _achievmentLvl.nAchievmentDone ();
			if (has2join) {
				i = 0;
			}
			if (i < 10) {
				texte8 = "0" + i;
			} else {
				texte8 = string.Empty + i;
			}
		}

		texte2 = nLevel.ToString ();

		string textureSD = "HIGH";
		// Mobile uses the LOW texture folder and a 16-size description font and reaches a
		// MasterClient found by name. Other platforms use HIGH, the 32-size font and a mask
		// doubled to 956x500 before scaling.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			textureSD = "LOW";
			isPC = false;
			m_masterClient = GameObject.Find ("GameObjectClientPad").GetComponent<MasterClient> ();

			m_styleDescAchievment = new GUIStyle ();
			m_styleDescAchievment.font = Resources.Load ("Font/Harabara16") as Font;
			m_styleDescAchievment.normal.textColor = Color.black;
			m_styleDescAchievment.alignment = TextAnchor.UpperCenter;
		} else {
			m_styleDescAchievment = new GUIStyle ();
			m_styleDescAchievment.font = Resources.Load ("Font/Harabara32") as Font;
			m_styleDescAchievment.normal.textColor = Color.black;
			m_styleDescAchievment.alignment = TextAnchor.UpperCenter;

			rectMasque = new Rect (rectMasque.x * 2, rectMasque.y * 2, rectMasque.width * 2, rectMasque.height * 2);
		}

		TextureMgr textureManager = TextureMgr.Instance;

		m_textureMenuBG = textureManager.getTexture ("" + textureSD + "/ImgGUI/Background_Menu_Landscape");

		m_textureAchievmentToDo = textureManager.getTexture ("" + textureSD + "/ImgGUI/Background_Achievement_ToDo");
		m_textureAchievmentDone = textureManager.getTexture ("" + textureSD + "/ImgGUI/Background_Achievement_Done");

		m_textureLeaderboard = textureManager.getTexture ("" + textureSD + "/ImgGUI/Boutton_Leaderboard");
		// Only for mobile two-player while the level is not yet chosen. Its texture, once set,
		// makes OnGUI draw just the background and this sign.
		if (!isPC && _stateGame.has2Player () && !ChoixPlayer.CHOOSE_LEVEL_MULTI) {
			texturePersoChooseLevel = textureManager.getTexture ("" + textureSD + "/ImgGUI/Sign_Player" + (ChoixPlayer.ID_CHOOSE_LEVEL_MULTI + 1) + "SelectLevel");
			rectPersoChooseLevel = new Rect (Screen.width / 2 - texturePersoChooseLevel.width * m_ratio.getCoeff () / 2, Screen.height * 0.6796875f
				- texturePersoChooseLevel.height * m_ratio.getCoeff () / 2, texturePersoChooseLevel.width * m_ratio.getCoeff (), texturePersoChooseLevel.height * m_ratio.getCoeff ());
		}

		_textureSignStat = textureManager.getTexture ("" + textureSD + "/ImgGUI/Sign_Stats");
		// Centres the sign on its fractional point. For example, a 1280-wide screen and a
		// 600-pixel texture at coefficient 1 give 640 - 300 = 340.
		_positionSignStat.x = Screen.width * _positionSignStat.x - _textureSignStat.width * m_ratio.getCoeff () / 2;
		_positionSignStat.y = Screen.height * _positionSignStat.y - _textureSignStat.height * m_ratio.getCoeff () / 2;
		_rectSignStat = new Rect (_positionSignStat.x, _positionSignStat.y, _textureSignStat.width * m_ratio.getCoeff (), _textureSignStat.height * m_ratio.getCoeff ());

		rectTextureLeaderboard = new Rect (0.0484375f * Screen.width - m_textureLeaderboard.width * m_ratio.getCoeff () / 2, 0.6140625f * Screen.height 
			- m_textureLeaderboard.height * m_ratio.getCoeff () / 2, m_textureLeaderboard.width * m_ratio.getCoeff (), m_textureLeaderboard.height * m_ratio.getCoeff ());


		_textureSignAchievment = textureManager.getTexture ("" + textureSD + "/ImgGUI/Sign_Achievements");
		_positionSignAchievment.x = Screen.width * _positionSignAchievment.x - _textureSignAchievment.width * m_ratio.getCoeff () / 2;
		_positionSignAchievment.y = Screen.height * _positionSignAchievment.y - _textureSignAchievment.height * m_ratio.getCoeff () / 2;
		_rectSignAchievment = new Rect (_positionSignAchievment.x, _positionSignAchievment.y, _textureSignAchievment.width * m_ratio.getCoeff (), _textureSignAchievment.height * m_ratio.getCoeff ());
		// The mask is pinned inside the achievements sign at 17.5% of its width and 20% of its
		// height, so it moves with that sign.
		rectMasque.x = _positionSignAchievment.x + _rectSignAchievment.width * 0.175f;
		rectMasque.y = _positionSignAchievment.y + _rectSignAchievment.height * 0.2f;


		rectDisplayBG = new Rect (0, 0, Screen.width, Screen.height);

		// Only the size is scaled here. The position above is already in pixels.
		rectMasque = new Rect (rectMasque.x, rectMasque.y, rectMasque.width * m_ratio.getCoeff (), rectMasque.height * m_ratio.getCoeff ());

		sizeOneAchievement = new Vector2 (m_textureAchievmentToDo.width * m_ratio.getCoeff (), m_textureAchievmentToDo.height * m_ratio.getCoeff ());

		// Local x that centres each row within the mask, since BeginGroup makes coordinates
		// relative to rectMasque.
		posXAchievement = (rectMasque.width - sizeOneAchievement.x) / 2;

		// The scroll limit leaves about 3.5 rows visible at the end. For example, 15 achievements
		// with 100px rows and 5px spacing give (15 - 3.5) * 105 = 1207.5. With fewer than 4
		// achievements the list does not scroll.
		borneMaxDrag = Mathf.Max(0f, (nbAchievement - 3.5f) * (sizeOneAchievement.y + espaceBetweenAchievement));


		// With the sign at x 340 and 600 wide, the fraction 0.15 gives 340 + 0.15 * 600 = 430.
		m_positionTexte2.x = _rectSignStat.x + m_positionTexte2.x * _rectSignStat.width;
		m_positionTexte2.y = _rectSignStat.y + m_positionTexte2.y * _rectSignStat.height;

		m_positionTexte8.x = _rectSignStat.x + m_positionTexte8.x * _rectSignStat.width;
		m_positionTexte8.y = _rectSignStat.y + m_positionTexte8.y * _rectSignStat.height;


		m_styleLabelBack = new GUIStyle ();
		m_styleLabelBack.font = FontUtil.getFontBack (isPC, m_ratio);
		m_styleLabelBack.normal.textColor = Color.black;
		m_styleLabelBack.alignment = TextAnchor.UpperCenter;

		m_styleLabelFrontWhite = new GUIStyle ();
		m_styleLabelFrontWhite.font = FontUtil.getFontFront (isPC, m_ratio);
		m_styleLabelFrontWhite.normal.textColor = Color.white;
		m_styleLabelFrontWhite.alignment = TextAnchor.UpperCenter;

		m_styleLabelFrontRed = new GUIStyle ();
		m_styleLabelFrontRed.font = FontUtil.getFontFront (isPC, m_ratio);
		m_styleLabelFrontRed.normal.textColor = Color.red;
		m_styleLabelFrontRed.alignment = TextAnchor.UpperCenter;


		// Label sizes are measured once with the back style and reused for every draw.
		sizeText2 = m_styleLabelBack.CalcSize (new GUIContent (texte2));
		sizeYTexte4 = m_styleLabelBack.CalcSize (new GUIContent (texte4)).y;
		sizeYTexte6 = m_styleLabelBack.CalcSize (new GUIContent (texte6)).y;
		sizeText8 = m_styleLabelBack.CalcSize (new GUIContent (texte8));

		// The rectangle and MasterClient are fixed at this point, so the button needs Start to
		// have finished.
		m_buttonLeaderboard = new GUIButton (null, m_textureLeaderboard, rectTextureLeaderboard, isPC, m_masterClient, _stateGame);
	}

	void OnGUI ()
	{
		// True for input events and false for Layout and Repaint. Drawing happens only in the
		// latter, while the input code below runs on every event.
		bool isStart = Event.current.type != EventType.Layout && Event.current.type != EventType.Repaint;

		// Scrolling is handled only in one-player mode, the only mode in which the list is drawn.
		if (!_stateGame.has2Player ()) {
			if (isPC) {
				bool click = Input.GetMouseButtonDown (0);
				Vector2 mousePosition = Input.mousePosition;
				// The flipped y is only used for the hit test. The drag itself tracks raw mouse y,
				// which grows upward.
				mousePosition = new Vector2 (mousePosition.x, Screen.height - mousePosition.y);

				if (click && rectMasque.Contains (mousePosition)) {
					posYClickOnMask = Input.mousePosition.y;
					dragBegin = true;
				}
				if (dragBegin) {
					// Moving the mouse up 20 pixels lowers the offset by 20, so the rows follow
					// the pointer up.
					posYBaseAchievement += (posYClickOnMask - Input.mousePosition.y);
					posYClickOnMask = Input.mousePosition.y;

					// Keeps posYBaseAchievement in [-borneMaxDrag, 0], where 0 puts the first row
					// at the top.
					if (posYBaseAchievement > 0) {
						posYBaseAchievement = 0;
					}

					if (posYBaseAchievement < -borneMaxDrag) {
						posYBaseAchievement = -borneMaxDrag;
					}

					if (Input.GetMouseButtonUp (0)) {
						dragBegin = false;
					}
				}
			} else {
				int nbTouches = Input.touchCount;
				if (nbTouches > 0) {
					Touch touch = Input.GetTouch (0);
					Vector2 touchPosition = touch.position;
                    // Touch y is flipped to top-down, so here the delta is current minus previous.
                    // This also moves the rows with the finger.
                    touchPosition = new Vector2(touchPosition.x, Screen.height - touchPosition.y);
					
					if (touch.phase == TouchPhase.Began && rectMasque.Contains (touchPosition)) {
						posYClickOnMask = touchPosition.y;
						dragBegin = true;
					}
					if (dragBegin) {
						posYBaseAchievement += (touchPosition.y - posYClickOnMask);
						posYClickOnMask = touchPosition.y;


						if (posYBaseAchievement > 0) {
							posYBaseAchievement = 0;
						}
				
						if (posYBaseAchievement < -borneMaxDrag) {
							posYBaseAchievement = -borneMaxDrag;
						}
				
						// Only the first touch is tracked. The drag ends when that touch ends.
						if (touch.phase == TouchPhase.Ended) {
							dragBegin = false;
						}
					}
				}
			}
		}

		if (!isStart) {
			GUI.DrawTexture (rectDisplayBG, m_textureMenuBG);

			_scriptMenu.displayGUILeaves ();
	
			// The early return also skips the labels and both buttons during Layout and Repaint
			// passes.
			if (_stateGame.has2Player () && texturePersoChooseLevel != null) {
				GUI.DrawTexture (rectPersoChooseLevel, texturePersoChooseLevel);
				return;
			}

			GUI.DrawTexture (_rectSignStat, _textureSignStat);
			GUI.DrawTexture (_rectSignAchievment, _textureSignAchievment);

			// The level number and the completed count are drawn at positions set in Start
			// relative to the stats sign.
			GUI.Label (new Rect (m_positionTexte2.x, m_positionTexte2.y, sizeText2.x, sizeText2.y), texte2, m_styleLabelFrontWhite);
			GUI.Label (new Rect (m_positionTexte8.x, m_positionTexte8.y, sizeText8.x, sizeText8.y), texte8, m_styleLabelFrontWhite);

			// Score
			GUI.Label (new Rect (0, _rectSignStat.y + _rectSignStat.height * yPosTexte4, Screen.width, sizeYTexte4), texte4, m_styleLabelBack);
			// Drawn over the back-style label in the same rectangle. Both are screen-wide and
			// centred, so the text sits in the middle of the screen.
			GUI.Label (new Rect (0, _rectSignStat.y + _rectSignStat.height * yPosTexte4, Screen.width, sizeYTexte4), texte4, m_styleLabelFrontWhite);

			//Distance
			GUI.Label (new Rect (0, _rectSignStat.y + _rectSignStat.height * yPosTexte6, Screen.width, sizeYTexte6), texte6, m_styleLabelFrontWhite);

			if (!_stateGame.has2Player ()) {
				// The group clips the rows to the mask and makes the offsets below local to it.
				GUI.BeginGroup (rectMasque);

				// Every row's y starts from the scroll offset. Rows outside the mask are still
				// drawn but clipped.
				float posYAchievement = posYBaseAchievement;
				for (int i = 0; i < nbAchievement; i++) {

					if (_achievmentLvl.getIsDone (i)) {
						GUI.DrawTexture (new Rect (posXAchievement, posYAchievement, sizeOneAchievement.x, sizeOneAchievement.y), m_textureAchievmentDone);
					} else {
						GUI.DrawTexture (new Rect (posXAchievement, posYAchievement, sizeOneAchievement.x, sizeOneAchievement.y), m_textureAchievmentToDo);
					}

					// Heights are measured with the back style on every pass, for each row.
					float ySizeTitle = m_styleLabelBack.CalcSize (new GUIContent (_achievmentLvl.getTitleAch (i))).y;
					float ySizeDesc = m_styleLabelBack.CalcSize (new GUIContent (_achievmentLvl.getDescAch (i))).y;

					GUI.Label (new Rect (posXAchievement + 40, posYAchievement + 4, sizeOneAchievement.x, ySizeTitle), _achievmentLvl.getTitleAch (i), m_styleLabelBack);
					GUI.Label (new Rect (posXAchievement + 40, posYAchievement + 4, sizeOneAchievement.x, ySizeTitle), _achievmentLvl.getTitleAch (i), m_styleLabelFrontWhite);

					// The description sits under the title, with a gap of 10 pixels times the
					// coefficient.
					GUI.Label (new Rect (posXAchievement + 40, posYAchievement + 4 + ySizeTitle + 10 * m_ratio.getCoeff (), sizeOneAchievement.x, ySizeDesc), _achievmentLvl.getDescAch (i), m_styleDescAchievment);

					// Each row advances by its scaled height plus the fixed 5-pixel spacing.
					posYAchievement += sizeOneAchievement.y + espaceBetweenAchievement;
				}
			
				GUI.EndGroup ();
			}
		}

		// Polled on every event, outside the drawing block. A true result starts login, and the
		// rest runs in the success callback.
		if (m_buttonLeaderboard.display (true)) {
			Authorizer.Login (delegate(User user) {
				Hashtable paramHash = new Hashtable ();
				paramHash.Add ("app_id", 0);
				paramHash.Add ("user_id", user.id);
				paramHash.Add ("KeyMode", "2");
				
				// The leaderboard id depends on the player mode and the level. With nLevel 0 no id
				// is added.
				if (!_stateGame.has2Player ()) {
					//Casque Normal
					if (nLevel == 1) {
						paramHash.Add ("leaderboard_id", "10001675");
					} else if (nLevel == 2) {
						paramHash.Add ("leaderboard_id", "10001676");
					} else if (nLevel == 3) {
						paramHash.Add ("leaderboard_id", "10001677");
					}
				} else {
					//Casque multi
					if (nLevel == 1) {
						paramHash.Add ("leaderboard_id", "10001678");
					} else if (nLevel == 2) {
						paramHash.Add ("leaderboard_id", "10001679");
					} else if (nLevel == 3) {
						paramHash.Add ("leaderboard_id", "10001680");
					}
				}
				// Receives the table built above, including the logged-in user's id.
				Dashboard.Launch (paramHash);
			}, delegate(string message) {
				Debug.Log ("Login error: " + message);
			});
		}

		// Escape works the same as the on-screen back button.
		if (dBtBack.display () || Input.GetKeyDown (KeyCode.Escape)) {
			bool resultSent = false;
			if (!isPC) {
				resultSent = m_masterClient.sendDataToServer ("sceneMenuLevel");
			}
			// On mobile the level loads locally only when the server send returns false. On PC it
			// always loads directly.
			if (!resultSent || isPC) {
				_stateGame.loadLevel ("sceneMenuLevel");
			}
		}
	}
}
