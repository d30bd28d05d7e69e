/*
 * Spins its object each frame by speed degrees per second on each axis, scaled by the frame time.
 */
using UnityEngine;

public class CFX2_AutoRotate : MonoBehaviour
{
	public Vector3 speed = new Vector3 (0, 40, 0);
	
	private void Start()
	{
	}
	
	private void Update()
	{
		transform.Rotate(speed * Time.deltaTime);
	}
}
