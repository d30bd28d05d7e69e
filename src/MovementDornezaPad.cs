/*
 * Drives the Player on the same object from controller messages received over the network instead
 * of local input. Awake picks player one or two from the parent object's name and fetches the
 * message interface from the MasterServer on GameObjectServerPad. Update reads that player's jump,
 * attack and tilt values. FixedUpdate turns pressJump into a JumpInit call followed by IncrJump
 * steps.
 */
using UnityEngine;

public class MovementDornezaPad : MonoBehaviour {

	private const float timeToleranceJump = 0.5f;
	private int frameSincePressed = 0;
	private int idTouchJump = -1;
	private float timeCurrentToleranceJump = 0.0f;
	private Player componentPlayer;
	private bool pressJump = false;
	private bool inPause = false;
	private bool isJ1 = true;
	private InterfaceUseMsgControl interfaceMsgNetwork;
	private Transform myTransform;
	
	public void Awake() {
		// Only a parent named player1 selects player one; any other name selects player two. The
		// object must have a parent.
		if(this.transform.parent.name == "player1") {
			this.isJ1 = true;
		}else {
			this.isJ1 = false;
		}
		this.interfaceMsgNetwork = (InterfaceUseMsgControl)GameObject.Find("GameObjectServerPad").GetComponent<MasterServer>().getInterfaceUseMessage();
		this.myTransform = this.transform;
	}
	
	public void Start() {
		this.componentPlayer = (Player) this.GetComponent(typeof(Player));
	}
	
	private void FixedUpdate() {
		if(this.inPause) {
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
		if(this.inPause) {
			return;
		}
		
		bool isTouchBegan = false;
		if(this.isJ1) {
			isTouchBegan = this.interfaceMsgNetwork.getBeginPressJumpJ1();
		}else {
			isTouchBegan = this.interfaceMsgNetwork.getBeginPressJumpJ2();
		}
		bool isTouchEnded = false;
		if(this.isJ1) {
			isTouchEnded = this.interfaceMsgNetwork.getEndPressJumpJ1();
		}else {
			isTouchEnded = this.interfaceMsgNetwork.getEndPressJumpJ2();
		}
		bool isTouchTriggerAtk_0 = false;
		if(this.isJ1) {
			isTouchTriggerAtk_0 = this.interfaceMsgNetwork.getAttackAndZeroJ1();
		}else {
			isTouchTriggerAtk_0 = this.interfaceMsgNetwork.getAttackAndZeroJ2();
		}
		
		if(isTouchBegan) {
			// idTouchJump serves only as a flag here: 0 while a jump request is pending, -1
			// otherwise.
			this.idTouchJump = 0;
			this.timeCurrentToleranceJump = 0.0f;
		}
		
		if(isTouchEnded) {
			this.idTouchJump = -1;
			this.pressJump = false;
		}
		
		if(isTouchTriggerAtk_0) {
			this.componentPlayer.Attack();
		}
		
		// A pending request waits until the player is on the ground or can double jump. For
		// example, landing 0.3 s after the press still jumps. The request is dropped once more
		// than 0.5 s has passed, and the check runs before the timer advances.
		if(this.idTouchJump != -1) {
			if(this.IsCanJump()) {
				this.pressJump = true;
				this.frameSincePressed = 0;
				this.idTouchJump = -1;
			}
			if(this.timeCurrentToleranceJump > MovementDornezaPad.timeToleranceJump) {		
				this.idTouchJump = -1;
			}
			this.timeCurrentToleranceJump += Time.deltaTime;
		}
		
		if(this.componentPlayer.getIsZone3D()) {
			float axelerationY;
			if(this.isJ1) {
				axelerationY = this.interfaceMsgNetwork.getValueAccelYJ1();
			}else {
				axelerationY = this.interfaceMsgNetwork.getValueAccelYJ2();
			}
			if(axelerationY != 0) {
				
				bool canMove = true;
				if(axelerationY < 0) {
					if(this.componentPlayer.hasObjLeft()) {
						canMove = false;
					}
				}else if(axelerationY > 0) {
					if(this.componentPlayer.hasObjRight()) {
						canMove = false;
					}
				}
				if(canMove) {
					// The received value scales speedHorizontal along the object's current right
					// direction, and airModifier reduces it while the player is airborne.
					Vector3 newTranslate = axelerationY*this.myTransform.right*Time.deltaTime*this.componentPlayer.speedHorizontal;
					if(!this.componentPlayer.getIsGround()) {
						newTranslate *= this.componentPlayer.airModifier;
					}
					this.myTransform.Translate(newTranslate, Space.World);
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
