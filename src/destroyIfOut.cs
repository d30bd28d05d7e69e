/*
 * Each frame, deactivates its game object once its z position falls below -5.
 */
using UnityEngine;

public class destroyIfOut : MonoBehaviour {
	private Transform myTransform;
	
	void Awake () {
		myTransform = transform;
	}
	
	void Update () {
		if (myTransform.position.z < -5) {
			gameObject.active = false;
		}
	}
}
