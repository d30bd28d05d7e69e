using UnityEngine;

/// <summary>
/// Attach this script to the root of an object to destroy it when all child objects have been destroyed.
/// It may take up to 1 frame before the object gets destroyed.
/// </summary>
public class CFX_AutodestructWhenNoChildren : MonoBehaviour
{
	private void Update()
	{
		// Checked every frame, so an object that starts with no children is destroyed on its first
		// Update.
		if(transform.GetChildCount() == 0)
		{
			Destroy(gameObject);
		}
	}
}
