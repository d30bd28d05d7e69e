using UnityEngine;

/// <summary>
/// Attach this script to an object to make it rotate around another object.
/// </summary>
public class CFX_Demo_RotateCamera : MonoBehaviour
{
	// The object to rotate around
	public Transform rotationCenter;
	
	// The speed of the rotation
	public float speed = 30;
	
	// A static variable determining if the object should rotate. This can be changed from other scripts.
	public static bool rotating = true;
	
	private void Update()
	{
		// rotating is static, so one change starts or stops every instance; rotationCenter must be
		// assigned while it is true.
		if(rotating)
			transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
	}
}
