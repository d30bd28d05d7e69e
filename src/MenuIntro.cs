using UnityEngine;

public class MenuIntro : MonoBehaviour {
private UnityEngine.Texture _imgIntro1;
private UnityEngine.Texture _imgIntro3;
private float _currentTime;
private Rect rectImg1;
private Rect rectImg3;
private int _step = -1;
private float incrBySecImg1;
private float posXFinalImg1;
private StateGame _stateGame;
private UnityEngine.Texture rectBlack;
private bool musicIsPlayed = false;
private bool isIphone = false;
private bool isInit = false;
public void init(StateGame stateGame)
{
_stateGame = stateGame;
string urlColor = "HIGH";
urlColor = "LOW";
rectBlack= TextureMgr.Instance.getTexture(urlColor+"/Textures/rect");
float width = 0;
float height = 0;
isIphone = false;
#if UNITY_IPHONE
isIphone = true;
#endif
_imgIntro1 = Resources.Load(urlColor+"/ImgGUI/Intro_1")  as Texture;
width = _imgIntro1.width;
height = _imgIntro1.height;
_imgIntro3 = Resources.Load(urlColor+"/ImgGUI/Intro_3") as Texture;
float scale = 1;
scale = (float)Screen.height / (float)_imgIntro3.height;

if(isIphone == false)
rectImg1 = new Rect(1.065625f * Screen.width - scale * width/2, 0.5f * Screen.height - scale * height / 2,
_imgIntro1.width * scale, _imgIntro1.height * scale);
scale = (float)Screen.height / (float)_imgIntro3.height;
rectImg3 = new Rect(0.5f * Screen.width - scale * _imgIntro3.width / 2, 0.5f * Screen.height - scale * _imgIntro3.height / 2,
		scale * _imgIntro3.width, scale * _imgIntro3.height);

if(isIphone == false)
	{
posXFinalImg1 = -0.060416665f * Screen.width - (rectImg1.width)/2;

float distanceNecessImg1 = 1.0604167f * Screen.width - (rectImg1.width)/2 - posXFinalImg1;
incrBySecImg1 = distanceNecessImg1/6;
}
isInit = true;
}
public void OnGUI()
{
if(!isInit)
return;
if(Input.GetKeyDown(KeyCode.Escape))
Application.Quit();
if(!musicIsPlayed)
{
GameObject.Find("GameObjectTransformCamera/Main Camera").GetComponent<SoundMgr>().PlayMusicOneShot("Intro");
musicIsPlayed = true;
}

	if(GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "", ("") ) || (Event.current.type == EventType.KeyDown ) )
		{
			GameObject.Find("GameObjectTransformCamera/Main Camera").GetComponent<SoundMgr>().StopMusic();
			_stateGame.endIntro();
			return;
		}
if(Event.current.type != EventType.Repaint)
return;
if(_step==-1) {
GUI.color = Color.black;
GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), rectBlack);
GUI.color = Color.white;
GUI.DrawTexture(rectImg1, _imgIntro1);
_currentTime+=Time.deltaTime;
if(_currentTime>2) {
_step = 0;
_currentTime = 0;
}
}
else
if(_step==0) {
GUI.color = Color.black;
GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), rectBlack);
GUI.color = Color.white;
GUI.DrawTexture(rectImg1, _imgIntro1);
rectImg1.x -= incrBySecImg1 * Time.deltaTime;
if(rectImg1.x<=posXFinalImg1) {
_step = 1;
_currentTime = 0;
}
}
else
if(_step==1) {
GUI.color = Color.black;
GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), rectBlack);
GUI.color = Color.white;
GUI.DrawTexture(rectImg1, _imgIntro1);
_currentTime+=Time.deltaTime;
if(_currentTime>2)
		{
			_step = 2;
			_currentTime = 0;
		}
}
else
if(_step==2) {
_currentTime+=Time.deltaTime;
		if(_currentTime>0.2f) {
_currentTime = 0;
_step = 3;
}
}
else
if(_step==3) {
GUI.color = Color.black;
GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), rectBlack);
GUI.color = Color.white;
GUI.DrawTexture(rectImg3, _imgIntro3);
_currentTime+=Time.deltaTime;
if(_currentTime>3) {
_currentTime = 0;
_stateGame.endIntro();
}
}
}
}
