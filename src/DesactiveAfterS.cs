using UnityEngine;
using System.Collections;

public class DesactiveAfterS : MonoBehaviour {

	public float nbSecondeBeforeDesactive;
	
	private bool haveToLaunchCoroutine = true;
	
	/// <summary>
	/// The flag stops a second timer from starting while one is pending. Deactivating the object
	/// ends the coroutine, so the flag is reset whenever the object is disabled.
	/// </summary>
	void OnEnable()
	{
		if (haveToLaunchCoroutine)
		{
			haveToLaunchCoroutine = false;
			StartCoroutine("CoroutineDesactiveAfterS");
		}
	}
	
	void OnDisable()
	{
		haveToLaunchCoroutine = true;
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
