/*
 * Turns the object about its local Y axis, starting from its initial yaw, at a rate set by the
 * level's translate coefficient.
 */
using UnityEngine;

public class RotateByCoeff : MonoBehaviour {

	private DataLevel _dataLevel;
	
	private Transform myTransform;
	
	private float valueRotY;
	
	public float coeffMultRotate = 1.0f;
	
	// Use this for initialization
	void Start () {
		_dataLevel = GameObject.Find("GameObjectLevel").GetComponent<DataLevel>();
		myTransform = transform;
		valueRotY = myTransform.localRotation.eulerAngles.y;
	}
	
	// Update is called once per frame
	void Update () {
		// The rate in degrees per second is the coefficient times coeffMultRotate, so 10 and 1.5
		// give 15.
		valueRotY += _dataLevel.getCoeffTranslateLevel() * coeffMultRotate * Time.deltaTime;
		
		if(valueRotY > 360f)
		{
			valueRotY -= 360f;
		}
		
		myTransform.localRotation = Quaternion.Euler(new Vector3(0, valueRotY, 0));
	}
}
