/*
 * On start, replaces itself with a MovementMobile component on the same object.
 */
using UnityEngine;

public class ControlsMgr : MonoBehaviour {

	private void Start () {
		this.gameObject.AddComponent<MovementMobile>();	
		Destroy(this);
	}
}
