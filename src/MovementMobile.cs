/*
 * Turns touches and device tilt into jumps, attacks, pausing and sideways moves for the Player on
 * the same object. Update sorts each new touch by screen area and tracks the finger holding jump.
 * FixedUpdate turns pressJump into a JumpInit call followed by IncrJump steps.
 */
using UnityEngine;
public class MovementMobile : MonoBehaviour {
	
	private const float timeToleranceJump = 0.5f;
	/// <summary>
	/// -1 means no jump has started since the jump finger went down. Setting it to 0 stops a second
	/// jump while the same finger stays down.
	/// </summary>
	private int frameSincePressed = -1;
	private bool pressJump = false;
	private float timeCurrentToleranceJump = 0.0f;
	private int idTouchJump = -1;
	private Player componentPlayer;
	private Transform myTransform;
	private Vector3 transformRight;
	private StateGame _refStateGame;

	private bool inPause = false;
	
	public void Start() {
		this.componentPlayer = (Player) this.GetComponent(typeof(Player));
		this.myTransform = this.transform;
		// Tilt speed is fixed at start from speedHorizontal, a factor of 1.5 and the sensitivity
		// setting.
		this.transformRight = this.transform.right*this.componentPlayer.speedHorizontal*1.5f*AccelSensibility.getInstance().getValueAccel();
		this._refStateGame = RefStateGame.Instance.getRefStateGame();
	}

	private void FixedUpdate() {
		if(this.inPause || !this.componentPlayer.getIsAlive()) {
			return;
		}
		if(this.pressJump && this.frameSincePressed == 0) {
			this.componentPlayer.StateJump(false);
			this.componentPlayer.JumpInit();
			++this.frameSincePressed;
		}else if(this.pressJump) {
			++this.frameSincePressed;
			this.componentPlayer.IncrJump();
		}
		
		if(this.frameSincePressed >= this.componentPlayer.nbFrameToJumpMax) {
			this.pressJump = false;
		}		
	}
		
	private void Update () {
		if(this.inPause || !this.componentPlayer.getIsAlive()) {
			return;
		}
		int nbTouch = Input.touchCount;
		
		for(int i=0;i<nbTouch;++i) {
			Touch currentTouch = Input.touches[i];
			if(currentTouch.phase == TouchPhase.Began) {
				// A touch on the right half is a jump, and only the first such finger is kept. A
				// touch on the left half is an attack, except in the top-left corner, within 100
				// pixels of the top and 130 of the left edge, which pauses instead. For example, a
				// touch at (100, height−50) pauses.
				if(currentTouch.position.x > Screen.width*0.5f) {
					if(this.idTouchJump == -1) {
						this.idTouchJump = currentTouch.fingerId;
						this.timeCurrentToleranceJump = 0.0f;
					}
				}
				else if(currentTouch.position.y < Screen.height-100 || currentTouch.position.x > 130) {
					this.componentPlayer.Attack();	
				}else {
					this._refStateGame.Pause();
				}
			}else if(currentTouch.phase == TouchPhase.Ended) {
				if(currentTouch.fingerId == this.idTouchJump) {
					this.idTouchJump = -1;
					this.pressJump = false;
					this.frameSincePressed = -1;
				}
			}
		}
		
		if(this.idTouchJump != -1 || this.pressJump) {
			if(!this.pressJump && this.IsCanJump() && this.frameSincePressed == -1) {
				this.pressJump = true;
				this.frameSincePressed = 0;
			}
			// Holding the finger down extends the jump for at most 0.5 s after it first touched.
			if(this.timeCurrentToleranceJump > MovementMobile.timeToleranceJump) {		
				this.pressJump = false;
			}
			this.timeCurrentToleranceJump += Time.deltaTime;
		}
		
		if(this.componentPlayer.getIsZone3D()) {
			if(Input.acceleration.x != 0) {
				
				bool canMove = true;
				if(Input.acceleration.x < 0) {
					if(this.componentPlayer.hasObjLeft()) {
						canMove = false;
					}
				}else if(Input.acceleration.x > 0) {
					if(this.componentPlayer.hasObjRight()) {
						canMove = false;
					}
				}
				if(canMove) {
					Vector3 newTranslate = Input.acceleration.x*this.transformRight*Time.deltaTime;
					if(!this.componentPlayer.getIsGround()) {
						newTranslate *= this.componentPlayer.airModifier;
					}
					// Translate without a space argument moves the object in its local space.
					this.myTransform.Translate(newTranslate);
				}
			}
		}
	}
	
	private bool IsCanJump() {
		return  this.componentPlayer.getIsGround() || this.componentPlayer.getCanDoubleJump();
	}
	
	private void OnPauseGame() {
		this.inPause = !this.inPause;
	}
}
