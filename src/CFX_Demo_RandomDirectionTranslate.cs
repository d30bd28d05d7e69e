using UnityEngine;

/// <summary>
/// Attach this script to a GameObject to make it move in a random direction.
/// An optional axis can be specified, to nullify the other axes.
/// An optional base direction can be specified, and gravity can be made to affect the object.
/// </summary>
public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
	// The speed the object will move
	public float speed = 30;
	
	// A base direction for the object to travel. e.g. 0,1,0 would shoot the object up, in addition to it going in it's random path.
	public Vector3 baseDir = Vector3.zero;
	
	// Determines if gravity affects the object.
	public bool gravity = false;
	
	// An axis the object must move on.
	public Vector3 axis = Vector3.forward;
	
	// The direction the object will travel in.
	private Vector3 dir;
	
	private void Start()
	{
		// Every component is drawn from 0 to 360, so no component of the normalized vector is ever
		// negative.
		dir = new Vector3(Random.Range(0f,360f), Random.Range(0f,360f), Random.Range(0f,360f)).normalized;

		// Scaling comes after normalizing, so with axis (0,0,1) a direction of (0.6,0.6,0.53)
		// becomes (0,0,0.53) and the step gets shorter.
		dir.Scale(axis);
		dir += baseDir;
	}
	
	private void Update()
	{
		transform.Translate(dir * speed * Time.deltaTime);
		if (gravity)
			transform.Translate(Physics.gravity * Time.deltaTime);
	}
}
