/*
 * Runs a two-image splash sequence once init has supplied the textures, sound manager and game
 * state; until then OnGUI does nothing. On PC the first image stays until a click, a key press or
 * more than 4 s have passed. The second image then starts the music and stays until a click, a key
 * press or more than 8 s. After that, splashScreenDisplayed stops the music and notifies the game
 * state. On other platforms the first image is skipped.
 */
using UnityEngine;

public class MenuSplashScreen : MonoBehaviour
{
    #region variables

    private bool isInit;

    private bool _isPC;

    private bool splashScreenGarvitiaDisplayed;

    /// <summary>
    /// Thresholds in seconds, compared against timeBeginSplashScreen, which counts up from 0 for
    /// each image.
    /// </summary>
    private float timeEndSplashScreenGarvitia = 4;
    private float timeEndSplashScreen = 8;

    private float timeBeginSplashScreen;

    private Texture _splashScreenGarvitia;
    private Texture _splashScreenDorneza;

    private SoundMgr _soundMgr;

    private bool musicIsPlayed;

    private StateGame _stateGame;


    #endregion

    #region init

	public void init(bool isPC, Texture splashScreenGarvitia, Texture splashScreenDorneza, SoundMgr soundMgr, StateGame stateGame)
    {
        _stateGame = stateGame;

        _soundMgr = soundMgr;

        _splashScreenDorneza = splashScreenDorneza;

        _splashScreenGarvitia = splashScreenGarvitia;
        _isPC = isPC;
        isInit = true;
    }

    #endregion

    #region methods

    /// <summary>
    /// Ends the splash sequence: the music stops before the game state is told that the splash
    /// screen has ended.
    /// </summary>
    private void splashScreenDisplayed()
    {
        _soundMgr.StopMusic();
        _stateGame.splashScreenEnded();
    }

    #endregion

    #region mono events

    private void OnGUI()
    {
        if (!isInit)
        {
            return;
        }

        if (_isPC && !splashScreenGarvitiaDisplayed)
        {
			// A full-screen invisible button catches clicks and KeyDown catches any key. Resetting
			// the timer to 0 gives the second image its full duration.
			if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, string.Empty)
			    || Event.current.type == EventType.KeyDown)
            {
                splashScreenGarvitiaDisplayed = true;
                timeBeginSplashScreen = 0;
                return;
            }
            GUI.DrawTexture(new Rect(Screen.width/2 - _splashScreenGarvitia.width/2, Screen.height/2 - _splashScreenGarvitia.height/2, _splashScreenGarvitia.width, _splashScreenGarvitia.height), _splashScreenGarvitia);
            // The timer advances once per frame, on the Repaint event, and after more than 4 s it
            // switches to the second image with a fresh timer.
            if (timeBeginSplashScreen > timeEndSplashScreenGarvitia)
            {
                splashScreenGarvitiaDisplayed = true;
                timeBeginSplashScreen = 0;
                return;
            }

            if (Event.current.type == EventType.Repaint) timeBeginSplashScreen += Time.deltaTime;
            return;
        }       
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, string.Empty) || Event.current.type == EventType.KeyDown)
            {
                splashScreenDisplayed();
                return;
            }

            // The flag makes the music start only on the first OnGUI call for the second image,
            // not on every event.
            if (!musicIsPlayed)
            {
                _soundMgr.PlayMusicSplashScreen();
                musicIsPlayed = true;
            }

            GUI.DrawTexture(new Rect(Screen.width/2 - _splashScreenDorneza.width/2, Screen.height/2 - _splashScreenDorneza.height/2, _splashScreenDorneza.width, _splashScreenDorneza.height), _splashScreenDorneza);

            if (timeBeginSplashScreen > timeEndSplashScreen)
            {
                splashScreenDisplayed();
            }

            // Counting only on Repaint adds the frame time once per frame, however many events
            // that frame has.
            if (Event.current.type == EventType.Repaint) timeBeginSplashScreen += Time.deltaTime;
      
    }
    #endregion
}
