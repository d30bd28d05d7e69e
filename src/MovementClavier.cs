/*
 * Turns keyboard and gamepad input into jumps, attacks and sideways moves for the Player on the
 * same object. Update reads input each frame and sets the pressSpace and pressJump flags.
 * FixedUpdate then uses pressJump to start the jump and to extend it on later physics steps.
 * Sideways movement runs only in 3D zones, and an obstacle reported on that side blocks it. Input
 * is ignored while paused or while the player is dead, and each pause message flips the paused
 * state.
 */
using UnityEngine;

public class MovementClavier : MonoBehaviour {
	
	private int frameSincePressed = 0;
	private float timeToleranceJump = 0.5f;
	private bool pressJump = false;
	private bool pressSpace = false;
	private float timeCurrentToleranceJump = 0.0f;
	private Player componentPlayer;
	private bool inPause = false;
	private float valueToGoal;
	private float speedHControle;
	private Vector3 transRight;
	private float incrSpeed = 0.07f;

	public void Start() {
		this.componentPlayer = (Player) this.GetComponent(typeof(Player));
		// Computed once here, so later changes to speedHorizontal or to the object's rotation
		// don't affect sideways speed.
		this.transRight = this.transform.right*this.componentPlayer.speedHorizontal;
	}

	private bool IsCanJump() {
		return  this.componentPlayer.getIsGround() || this.componentPlayer.getCanDoubleJump();
	}
	
	private void FixedUpdate () {
		if(this.inPause || !this.componentPlayer.getIsAlive()) {
			return;
		}
		// The first physics step after a jump starts calls JumpInit. Each later step while
		// pressJump stays set calls IncrJump, until the key is released or nbFrameToJumpMax steps
		// have passed.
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
	
	public void Update() {
		if(this.inPause || !this.componentPlayer.getIsAlive()) {
			return;
		}
		// Fire1 counts only while the left mouse button isn't held.
		if(Input.GetKeyDown(KeyCode.B) || (Input.GetButtonDown("Fire1") && !Input.GetMouseButton(0))) {
			this.componentPlayer.Attack();
		}
		// A press made while the jump can't start is kept in pressSpace. If the key is held for
		// 0.5 s without a jump beginning, the press is dropped.
		if(!this.pressJump) {
			if(Input.GetKey(KeyCode.Space) || Input.GetButton("Jump")) {
				this.timeCurrentToleranceJump += Time.deltaTime;
				if(this.timeCurrentToleranceJump >= this.timeToleranceJump) {
					this.pressSpace = false;
					this.pressJump = false;
				}
			}
		}
		if(!this.pressSpace) {
			if((Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Jump"))) { 
				this.pressSpace = true;
				this.timeCurrentToleranceJump = 0.0f;
			}
		}
		if(this.pressSpace && this.IsCanJump()) {
			this.timeCurrentToleranceJump = this.timeToleranceJump;
			this.pressSpace = false;
			this.pressJump = true;
			this.frameSincePressed = 0;
		}
		
		if(Input.GetKeyUp(KeyCode.Space) || Input.GetButtonUp("Jump")) {
			this.pressJump = false;
			this.pressSpace = false;
		}
		if(this.componentPlayer.getIsZone3D()) {		
			if(Input.GetAxis("Horizontal") != 0 || Input.GetAxisRaw("HorizontalGamePad")!=0) {
				float valueAcc = 0.0f;
				bool isGamePad = false;
				if(Input.GetAxis("HorizontalGamePad")!=0) {
					isGamePad = true;
					valueAcc = Input.GetAxisRaw("HorizontalGamePad");
				}else {
					valueAcc = Input.GetAxis("Horizontal");
				}
				bool canMove = true;
				if(valueAcc < 0) {
					if(this.componentPlayer.hasObjLeft()) {
						canMove = false;
					}
				}else if(valueAcc > 0) {
					if(this.componentPlayer.hasObjRight()) {
						canMove = false;
					}
				}
				if(canMove) {
					// Gamepad speed moves toward the stick value by 0.07 per frame and drops to
					// zero first when the direction changes. For example, a stick value of 1.0
					// from rest gives 0.07, 0.14 and so on up to 0.98, then 1.0. The keyboard axis
					// is used as it is.
					if(isGamePad) {
						this.valueToGoal = valueAcc;
						if(this.valueToGoal > 0 && this.speedHControle < 0) {
							this.speedHControle = 0;
						}else if(this.valueToGoal < 0 && this.speedHControle> 0) {
							this.speedHControle = 0;
						}
						if(valueToGoal > 0) {
							if(this.speedHControle+this.incrSpeed > this.valueToGoal) {
								this.speedHControle = this.valueToGoal;
							}else {
								this.speedHControle += incrSpeed;
							}
						}else if(this.speedHControle-this.incrSpeed < this.valueToGoal) {
							this.speedHControle = this.valueToGoal;
						}else {
							this.speedHControle -= incrSpeed;
						}
					}else {
						this.speedHControle = valueAcc;
					}
					Vector3 newTranslate = this.speedHControle*this.transRight*Time.deltaTime;
					if(!this.componentPlayer.getIsGround()) {
						newTranslate *= this.componentPlayer.airModifier;
					}
					this.transform.Translate(newTranslate, Space.World);
				}
			}else {
				this.speedHControle = 0;
			}
		}
	}
	
	private void OnPauseGame() {
		this.inPause = !this.inPause;
	}
}
