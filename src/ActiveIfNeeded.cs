/*
 * Shows or hides a renderer depending on how far the object's z lies ahead of
 * staticDistanceLevel._distanceLevel. Start and reset set the first state from the current
 * position. Update checks again only when the currentFreq counter reaches freq, and pushes the
 * counter negative to delay the next check after a change or an early exit. rendererActivated
 * mirrors the renderer's enabled flag between checks.
 */
using UnityEngine;

public class ActiveIfNeeded : MonoBehaviour
{
	public Renderer m_renderer;
	
	bool rendererActivated = false;

	/// <summary>
	/// Show threshold for 3D zones; Start replaces it with the PC or mobile constant.
	/// </summary>
	int distanceToDisplay3D = 67;

	const int distanceToDisplay3DMobile = 67;
	const int distanceToDisplay3DPC = 90;

	const int distanceToDisplay2D = 26;

	const int freq = 10;
	/// <summary>
	/// Frame counter for Update. A check runs when it reaches freq, so starting at 8 the first
	/// check comes on the second frame, and -2*freq (-20) delays the next one by 30 frames.
	/// </summary>
	int currentFreq = 8;


	// cached transform for optimization
	private Transform myTransform;
	private Rigidbody m_rigidbody;
	private float positionZ;

	void Start()
	{
		distanceToDisplay3D = distanceToDisplay3DPC;
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			distanceToDisplay3D = distanceToDisplay3DMobile;
		}

		myTransform = transform;
		positionZ = 0;
		
		bool displayObjectInRenderer = false;
		// The object is visible at start when it is less than freq units ahead (any position
		// behind also passes) or when the level distance is still below 50.
		if (myTransform.position.z - staticDistanceLevel._distanceLevel < freq) 
		{
			displayObjectInRenderer = true;
		}
		if (!displayObjectInRenderer) 
		{
			if (staticDistanceLevel._distanceLevel < 50) 
			{
				displayObjectInRenderer = true;
			}
		}

		if (!displayObjectInRenderer) 
		{
			if (m_renderer.enabled) 
			{
				m_renderer.enabled = false;
			}
		} 
		else 
		{
			if (!m_renderer.enabled) 
			{
				m_renderer.enabled = true;

				currentFreq = - 2 *freq; 
			}
		}

		rendererActivated = m_renderer.enabled;
	}

	void OnEnable()
	{
		reset();
	}

	/// <summary> Reset renderer according to the current position in the level. </summary>
	public void reset()
	{
		rendererActivated = false;
		positionZ = 0;
		// Zeroing the counter puts the first check on the tenth Update after re-enabling.
		currentFreq = 0;

		myTransform = transform;
		positionZ = 0;
		
		bool displayObjectInRenderer = false;
		if (myTransform.position.z - staticDistanceLevel._distanceLevel < freq) 
		{
			displayObjectInRenderer = true;
		}
		if (!displayObjectInRenderer) 
		{
			if (staticDistanceLevel._distanceLevel < 50) 
			{
				displayObjectInRenderer = true;
			}
		}

		if (!displayObjectInRenderer) 
		{
			if (m_renderer.enabled) 
			{
				m_renderer.enabled = false;
			}
		} 
		else 
		{
			if (!m_renderer.enabled) 
			{
				m_renderer.enabled = true;
				
				currentFreq = - 2*freq; 
			}
		}

		rendererActivated=m_renderer.enabled;
	}


	void Update()
	{
		currentFreq++;
		if (currentFreq > freq) 
		{
			currentFreq = 0;
		}
		
		if (currentFreq == freq) 
		{
			// Z is read once and cached, and zero means it has not been read yet.
			if (positionZ == 0) 
			{
				positionZ = myTransform.position.z;
			}

			float distance = positionZ - staticDistanceLevel._distanceLevel;

			// already behind the player and hidden: nothing to do
			if (rendererActivated == false) 
			{
				if ((!StateCurrentZone.currentZoneIs3D && distance < -15) 
				    || (StateCurrentZone.currentZoneIs3D && distance < -3))
				{
					currentFreq = -freq;
					return;
				}
			}

			// Beyond the PC range nothing can show, even on mobile, so the next check waits 20
			// frames.
			if(distance > distanceToDisplay3DPC)
			{
				currentFreq = -freq;
				return;
			}


			int distanceToDisplay = distanceToDisplay3D;
			if (!StateCurrentZone.currentZoneIs3D) 
			{
				distanceToDisplay = distanceToDisplay2D;
			}

			// Example: at distance 30 the renderer shows in a 3D zone (limit 67 or 90) but not in
			// a 2D zone (limit 26).
			if (rendererActivated==false && distance < distanceToDisplay)
			{
				m_renderer.enabled=true;
				rendererActivated=true;

				currentFreq = - 2 * freq; 
				
				return;
			}

			// passed behind the player: hide the renderer
			if ((!StateCurrentZone.currentZoneIs3D && distance < -15) 
			    || (StateCurrentZone.currentZoneIs3D && distance < -3 && rendererActivated))
			{
				if (m_renderer != null) 
				{
					m_renderer.enabled = false;
					rendererActivated = false;
				}

				currentFreq = -2 * freq; 
				rendererActivated=false;
				return;
			}

		}
	}
}
