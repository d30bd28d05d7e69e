using UnityEngine;
using System.Collections;

public class DesactiveAfterS : MonoBehaviour {

	public float nbSecondeBeforeDesactive;
	
	private bool haveToLaunchCoroutine = true;
	
	/// <summary>
	/// The flag stops a second timer from starting while one is pending. Deactivating the object
	/// ends the coroutine, so the flag is reset in the same step.
	/// </summary>
	void OnEnable()
	{
		if (haveToLaunchCoroutine)
		{
			haveToLaunchCoroutine = false;
			StartCoroutine("CoroutineDesactiveAfterS");
		}
	}
	
	IEnumerator CoroutineDesactiveAfterS()
	{		
		while(true)
		{
			yield return new WaitForSeconds(nbSecondeBeforeDesactive);
			
			gameObject.active = false;
			
			haveToLaunchCoroutine = true;
			
			break;
		}
	}
}
