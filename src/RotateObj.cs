using UnityEngine;

public class RotateObj : MonoBehaviour {
	
	private Transform myTransform;
	
	/// <summary>
	/// Degrees per second, starting from 82.
	/// </summary>
	private float speed = -0.2f;
	private float valueRotY = 82f;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		valueRotY += speed * Time.deltaTime;
		
		if(valueRotY > 360f)
		{
			valueRotY -= 360f;
		}
		
		myTransform.localRotation = Quaternion.Euler(new Vector3(0, valueRotY, 0));
	}
}
