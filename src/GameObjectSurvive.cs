/*
 * Keeps its GameObject alive across scene loads, then removes only this component.
 */
using System;
using UnityEngine;

public class GameObjectSurvive : MonoBehaviour
{
	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		UnityEngine.Object.Destroy(this);
	}
}
