/*
 * Holds a speed that resets to 0.3 on each enable and rises by 0.3 on each incrSpeed call.
 */
using UnityEngine;

public class SpeedBanane : MonoBehaviour {
	
	private float speed = 0.3f;
	
	private float incrByFrame = 0.3f;
	
	void OnEnable()
	{
		speed = 0.3f;
	}
	
	public float getCurrentSpeed()
	{
		return speed;
	}
	
	public void incrSpeed()
	{
		speed += incrByFrame;
	}
}
