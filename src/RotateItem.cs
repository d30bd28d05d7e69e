/*
 * Sets the item's world yaw to the shared RotationBananeMgr angle each frame, and runs Update only
 * while the item is on screen.
 */
using UnityEngine;

public class RotateItem : MonoBehaviour
{
	private Transform transformWithRenderer;

	float rotationX;
	float rotationZ;
	
	// Use this for initialization
	void Start ()
	{	
		transformWithRenderer = transform;
	}
	
	void OnBecameVisible() {
		enabled = true;
	}
	
	void OnBecameInvisible() {
		enabled = false;
	}
	
	void Update ()
	{
		transformWithRenderer.eulerAngles = new Vector3(rotationX, RotationBananeMgr.Angle, rotationZ);
	}
}
