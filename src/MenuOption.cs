/*
 * Runs the options screen in immediate-mode GUI. Start fixes every rectangle once from the screen
 * size and Ratio's coefficient. OnGUI runs for each GUI event: it draws the background and leaves,
 * handles the music, FX and sensitivity buttons, then the Back button. Music and FX toggle flags
 * on the shared StateGame, and sensitivity goes through AccelSensibility. Any change in an event
 * saves the profile once through DataPlayer. Leaving goes to the server through MasterClient
 * first, and loads sceneMenu locally only when that send does not succeed.
 */
using UnityEngine;

/// <summary>
/// Options screen (sceneOption): music on/off, sound effects on/off, tilt sensitivity from 50% to
/// 150% in steps of 10%, and Back (or Escape) to the menu. Each change is saved with the profile.
/// </summary>
public class MenuOption : MonoBehaviour
{
	private bool isPC = true;

	private Ratio m_ratio;
	private StateGame _stateGame;
	private MasterClient m_masterClient;

	private Texture m_textureMenuBG;
	private Rect rectDisplayBG;

	private ScriptFondMenu3D _scriptFond3D;
	private DisplayBtBack _dBtBack;
	private DisplayNbBanane _displayNbBanane;

	private GUIStyle m_styleLabelFrontWhite;

	private Rect rectMusic;
	private Rect rectFx;
	private Rect rectSensibility;
	private Rect rectMoins;
	private Rect rectPlus;

	// Use this for initialization
	void Start()
	{
		useGUILayout = false;

		m_ratio = Ratio.Instance;
		float coeff = m_ratio.getCoeff();

		_stateGame = RefStateGame.Instance.getRefStateGame();

		string prefixe = "LOW";
		isPC = false;

		m_masterClient = GameObject.Find("GameObjectClientPad").GetComponent<MasterClient>();

		m_textureMenuBG = TextureMgr.Instance.getTexture(prefixe + "/ImgGUI/Background_Menu_Landscape");
		rectDisplayBG = new Rect(0, 0, Screen.width, Screen.height);

		_scriptFond3D = new ScriptFondMenu3D(false);
		_scriptFond3D.activate();

		_dBtBack = new DisplayBtBack();
		_displayNbBanane = DisplayNbBanane.Instance;

		m_styleLabelFrontWhite = new GUIStyle();
		m_styleLabelFrontWhite.font = FontUtil.getFontFront(isPC, m_ratio);
		m_styleLabelFrontWhite.normal.textColor = Color.white;
		m_styleLabelFrontWhite.alignment = TextAnchor.MiddleCenter;

		// Three rows centred on the screen: music, FX, then the sensitivity between - and +.
		float width = 400 * coeff;
		// With coeff 1 on an 800 by 480 screen, the rows are 400 by 100 at x 200, with their tops
		// at y 94, 190 and 286; the square - and + buttons sit at x 100 and x 600 on the
		// sensitivity row.
		float height = 100 * coeff;
		float x = Screen.width * 0.5f - width * 0.5f;
		rectMusic = new Rect(x, Screen.height * 0.3f - height * 0.5f, width, height);
		rectFx = new Rect(x, Screen.height * 0.5f - height * 0.5f, width, height);
		rectSensibility = new Rect(x, Screen.height * 0.7f - height * 0.5f, width, height);
		rectMoins = new Rect(x - height, rectSensibility.y, height, height);
		rectPlus = new Rect(x + width, rectSensibility.y, height, height);
	}

	// Sets the sensitivity one step (10%) lower or higher, within the 0.5 to 1.5 AccelSensibility keeps.
	private void changeSensibility(int step)
	{
		AccelSensibility sensibility = AccelSensibility.getInstance();
		// Rounding to tenths before stepping stops float drift from losing a step: a stored 0.7999
		// gives 8, then 9 with +1, so 0.9. At 1.5, +1 gives 16, which is clamped to 15, so the
		// value stays 1.5.
		int dixiemes = (int)(sensibility.getValueAccel() * 10f + 0.5f) + step;
		sensibility.setPourcentage(Mathf.Clamp(dixiemes, 5, 15) / 10f);
	}

	void OnGUI()
	{
		// The buttons run in every event so they can see mouse and key events, while drawing is
		// kept to the Layout and Repaint passes.
		bool isInput = Event.current.type != EventType.Layout && Event.current.type != EventType.Repaint;

		if (!isInput)
		{
			GUI.DrawTexture(rectDisplayBG, m_textureMenuBG);
			_scriptFond3D.displayGUILeaves();
		}

		bool changed = false;

		if (GUI.Button(rectMusic, _stateGame.getMusic() ? "Music: On" : "Music: Off", m_styleLabelFrontWhite))
		{
			_stateGame.invertMusic();
			changed = true;
		}

		if (GUI.Button(rectFx, _stateGame.getFx() ? "FX: On" : "FX: Off", m_styleLabelFrontWhite))
		{
			_stateGame.invertFX();
			changed = true;
		}

		if (GUI.Button(rectMoins, "-", m_styleLabelFrontWhite))
		{
			changeSensibility(-1);
			changed = true;
		}

		if (GUI.Button(rectPlus, "+", m_styleLabelFrontWhite))
		{
			changeSensibility(1);
			changed = true;
		}

		GUI.Label(rectSensibility, "Sensitivity: " + (int)(AccelSensibility.getInstance().getValueAccel() * 100f + 0.5f) + "%", m_styleLabelFrontWhite);

		// Saves the whole profile, NO_MUSIC, NO_FX and SENSIBILITY with it.
		if (changed)
		{
			DataPlayer.Instance.majAchievment();
		}

		if (_dBtBack.display() || Input.GetKeyDown(KeyCode.Escape))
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

		if (!isInput)
		{
			_displayNbBanane.displayGUI();
		}
	}
}
