using UnityEngine;

/// <summary>
/// Attach this script to a GameObject to give it a random rotation.
/// </summary>
public class CFX_Demo_RandomDir : MonoBehaviour
{
	public Vector3 min = new Vector3(0, 0, 0); // Minimum rotation
	public Vector3 max = new Vector3(0, 360, 0); // Maximum rotation
	
	private void Awake()
	{
		// Each axis gets its own random angle between min and max; the defaults turn only around
		// Y.
		transform.eulerAngles = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));
	}
}
