/*
 * Draws an image button with immediate-mode GUI that shrinks to 90% while it is held down, and on
 * click loads the configured scene. display must run on every GUI pass. It reads the mouse on PC
 * or the touches otherwise, tests them against the unscaled button rect, and draws an invisible
 * GUI.Button under the texture. If a click sound starts playing, the scene change waits 0.4 s so
 * the sound can be heard; otherwise it happens at once. In both cases display returns true on the
 * pass where the click is applied.
 */
using UnityEngine;

using System;

public class GUIButton
{
	private string _sceneCalled;
	
	private Texture _textureButton;
	
	private Rect _rectButton;
	
	/// <summary>
	/// Drawn rect, which differs from _rectButton only while the shrink effect is applied.
	/// </summary>
	private Rect _rectDisplay; 
	
	private bool _isPC;
	
	private MasterClient _masterClient;
	
	private StateGame _stateGame;

	/// <summary>
	/// hasToScaled is the wanted pressed state and isScaled the applied one, so the shrink and the
	/// restore each happen once per change.
	/// </summary>
	private bool hasToScaled;

	private bool isScaled;

    private bool buttonClicked;

    private float timeSinceClicked;
	
	public GUIButton(string sceneCalled, Texture textureButton, Rect rectButton, bool isPC, MasterClient masterClient, StateGame stateGame)
	{
		_sceneCalled = sceneCalled;
		_textureButton = textureButton;
		_rectButton = rectButton;
		_rectDisplay = new Rect(_rectButton.x,_rectButton.y,_rectButton.width,_rectButton.height);
		_isPC = isPC;
		_masterClient = masterClient;
		_stateGame = stateGame;
	}

	public void setTexture(Texture texture)
    {
        _textureButton = texture;
    }

    /// <summary>
    /// The display rect is reset to the new rect, which drops any shrink currently shown.
    /// </summary>
    public void setRectIfChanged(Rect rect)
    {
        if (rect != _rectButton)
        {
            _rectButton = rect;
            _rectDisplay = rect;
        }
    }
	
	public void setSceneCalled(string sceneCalled)
	{
		_sceneCalled = sceneCalled;
	}
	
	public bool display(bool scale = true)
	{
        if (buttonClicked)
        {
            timeSinceClicked += Time.deltaTime;
        }

		if(scale)
		{
			if(_isPC)
			{
                // Input.mousePosition has its origin at the bottom-left while GUI rects start at
                // the top-left, so y is flipped against Screen.height.
                if (_rectButton.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
				{
					if(Input.GetMouseButton(0))
					{
						if(!isScaled)
						{
							hasToScaled = true;
						}
					}
					else
					{
						hasToScaled = false;
					}
				}
				else
				{
					hasToScaled = false;
				}
			}
			else
			{
				bool isTouch = false;
				bool isButton = false;
				foreach (Touch touch in  Input.touches)
				{
					isTouch = true;
					
					if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
					{
                        if (_rectButton.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
						{
							isButton = true;
							if(!isScaled)
							{
								hasToScaled = true;
							}
							break;
						}
					}
					
				}
				// When there are no touches at all, the previous pressed state is kept. It is
				// cleared only when touches exist and none is on the button.
				if(isTouch && !isButton)
				{
					hasToScaled = false;
				}
			}
		}
		else
		{
			// Calling display(false) turns off the press effect, and a shrink already shown is
			// undone by the restore branch below.
			hasToScaled = false;
			isScaled = false;
		}

		if(hasToScaled && !isScaled)
		{
			// Shrinks around the centre. Example: 100x40 at (10,10) becomes 90x36 at (15,12).
			float oldWidth = _rectDisplay.width;
			float oldHeight = _rectDisplay.height;
			_rectDisplay.width *= 0.9f;
			_rectDisplay.height *= 0.9f;
			_rectDisplay.x = _rectDisplay.x+(oldWidth-_rectDisplay.width)/2;
			_rectDisplay.y = _rectDisplay.y+(oldHeight-_rectDisplay.height)/2;
			
			isScaled = true;
		}
		else if(!hasToScaled && isScaled)
		{
			_rectDisplay = new Rect(_rectButton.x,_rectButton.y,_rectButton.width,_rectButton.height);
			isScaled = false;
		}
		
		
        bool retour = false;
		if(!retour)
		{
			// The hit area is the fixed _rectButton, so shrinking the drawn image does not shrink
			// the clickable area.
			if (GUI.Button(_rectButton ,string.Empty, ""))
			{
                // A true result from PlayFxOneShot starts the 0.4 s delay that is checked after
                // drawing. Otherwise the click is applied immediately.
                if (GameObject.Find("GameObjectTransformCamera/Main Camera").GetComponent<SoundMgr>().PlayFxOneShot("ClickButton"))
                {
                    buttonClicked = true;
                    timeSinceClicked = 0f;
                }
                else
                {

                    applyClick();

                    retour = true;
                }
				
				
			} 
			else 
			{
				retour = false;
			}
		}
		
        GUI.DrawTexture(_rectDisplay,_textureButton);

        // The delayed click fires on the first pass after 0.4 s of accumulated frame time, and
        // clearing buttonClicked stops it from firing again.
        if (buttonClicked && timeSinceClicked > 0.4f)
        {
            applyClick();

            buttonClicked = false;
            return true;
        }

        return retour;

	}

    /// <summary>
    /// Loads the level whenever a scene is set, on both branches. On non-PC platforms the scene
    /// name is first sent through MasterClient.
    /// </summary>
    private void applyClick()
    {
        if (_sceneCalled != null)
        {
            bool isOnline = false;
            if (!_isPC)
                isOnline = _masterClient.sendDataToServer(_sceneCalled);

            if (!_isPC || !isOnline)
                _stateGame.loadLevel(_sceneCalled);
        }
    }

}
