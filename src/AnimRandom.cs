/*
 * Starts the object's animation clip at a random time instead of at its beginning.
 */
using UnityEngine;

public class AnimRandom : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Animation animation = GetComponent<Animation>();
		
		animation[animation.clip.name].time = Random.Range(0, animation[animation.clip.name].length - 1);
	}
	
}
