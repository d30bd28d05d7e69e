/*
 * Keeps one static angle that IncrAngle advances and Angle reads, so every item using it turns in
 * step.
 */
using UnityEngine;

public class RotationBananeMgr
{
    private static float angle;

    private RotationBananeMgr()
    {}

	private static readonly RotationBananeMgr instance = new RotationBananeMgr();
	
    public static RotationBananeMgr Instance
    {
		get
		{
			return instance; 
		}
	}
	
	public static float Angle
	{
		get
		{
			return angle;
		}
	}
	
	public void IncrAngle (float incr)
	{
		angle += incr;
		if (angle > 360)
			angle -= 360;
	}
}
