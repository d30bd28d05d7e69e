/*
 * Runs a one-shot scripted pass of this enemy along its local z axis, keeping it hidden when idle.
 * beginAnimEnnemy shows the object, places it at a start point chosen by level, and starts a chain
 * of iTween moves. Each move's onComplete callback starts the next one. After the second move, a
 * random draw either sends the enemy straight out to z -10 or first back to 0.5. The last callback
 * clears isAnimated and hides the object.
 */
using UnityEngine;

public class SuperEnnemy : MonoBehaviour {
    private GameObject myObj;
    private Transform myTransform;

    private bool isLevel3;

    private Vector3 _posBaseAnim = new Vector3(4.2f, 11.1f, -4f);
    private Vector3 _posBaseAnimLvl3 = new Vector3(4.2f, 2.4f, -4f);
    private Vector3 _constRotationBase = new Vector3(0, 175.6f, 0);

    private bool isAnimated;

    // Use this for initialization
    void Awake() {
        // The level is read only once, here, so the start position is fixed at Awake.
        isLevel3 = RefStateGame.Instance.getRefStateGame().getCurrentLevel() == 3;
        myObj = gameObject;
        myTransform = myObj.transform;

        myObj.SetActiveRecursively(false);
	}

    public bool isAnimate() {
        return isAnimated;
    }

    public void beginAnimEnnemy() {
        myObj.SetActiveRecursively(true);
        isAnimated = true;
        if (isLevel3) {
            myTransform.localPosition = _posBaseAnimLvl3;
        }else {
            myTransform.localPosition = _posBaseAnim;
        }
        myTransform.rotation = Quaternion.Euler(_constRotationBase);

        // onComplete names a method on this object by string, so renaming a callback breaks the
        // chain.
        iTween.MoveTo(myObj, iTween.Hash("z", 0.5f, "time", 6f, "easetype", "linear", "onComplete", "onCompleteAnim1", "islocal", true));
    }

    void onCompleteAnim1() {
        iTween.MoveTo(myObj, iTween.Hash("z", -2f, "time", 3f, "easetype", "linear", "onComplete", "onCompleteAnim2", "islocal", true));
    }

    void onCompleteAnim2() {
        // With int arguments the maximum is excluded, so tirage is 0 or 1. A 0 exits in 8 s; a 1
        // returns to 0.5 (5 s) and then exits (6 s).
        int tirage = Random.Range(0, 2);
        if (tirage == 0) {
            iTween.MoveTo(myObj, iTween.Hash("z", -10f, "time", 8f, "easetype", "linear", "onComplete", "onCompleteAllAnim", "islocal", true));
        } else {
            iTween.MoveTo(myObj, iTween.Hash("z", 0.5f, "time", 5f, "easetype", "linear", "onComplete", "onCompleteAnim3", "islocal", true));
        }
    }

    void onCompleteAnim3() {
        iTween.MoveTo(myObj, iTween.Hash("z", -10f, "time", 6f, "easetype", "linear", "onComplete", "onCompleteAllAnim", "islocal", true));
    }

    void onCompleteAllAnim() {
        // Cleared before hiding, so isAnimate reads false once the enemy is gone.
        isAnimated = false;

        myObj.SetActiveRecursively(false);
    }
}
