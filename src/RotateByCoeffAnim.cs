/*
 * Sets the speed of every animation state on this object from the level's translate coefficient,
 * but only on frames where that coefficient has changed.
 */
using UnityEngine;

public class RotateByCoeffAnim : MonoBehaviour {
	
	private DataLevel _dataLevel;
	
	/// <summary>
	/// Starts at -1 so the first frame normally reaches the speed checks.
	/// </summary>
	private float oldValueCoeff = -1f;
	
	// Use this for initialization
	void Start () {
		_dataLevel = GameObject.Find("GameObjectLevel").GetComponent<DataLevel>();
	}
	
	// Update is called once per frame
	void Update () {
		
		float _tCoeff = _dataLevel.getCoeffTranslateLevel();
		if(oldValueCoeff == _tCoeff) 
		{
			return;
		}
		
		// The fixed speeds equal the coefficient times 0.09; values such as 9, or anything above
		// 12, leave the speeds unchanged.
		if(_tCoeff == 8f && oldValueCoeff != _tCoeff)
		{
			foreach(AnimationState state in animation)
			{
				state.speed = 0.72f;
			}
		}
		else if(_tCoeff == 10f && oldValueCoeff != _tCoeff)
		{
			foreach(AnimationState state in animation)
			{
				state.speed = 0.9f;
			}
		}
		else if(_tCoeff == 12f && oldValueCoeff != _tCoeff)
		{
			foreach(AnimationState state in animation)
			{
				state.speed = 1.08f;
			}
		}
		else if(_tCoeff < 8f && oldValueCoeff != _tCoeff)
		{
			foreach(AnimationState state in animation)
			{
				// Below 8 the speed is proportional, so a coefficient of 4 gives 0.5.
				state.speed = (_tCoeff / 8f);
			}
		}
		
		oldValueCoeff = _tCoeff;
	}
	
}
