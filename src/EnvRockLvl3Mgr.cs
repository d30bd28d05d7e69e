/*
 * Moves three level 3 rock blocks along z toward the player and sends each one to the back once it
 * passes z 0. The constructor needs GameObjectLevel with a DataLevel and GameObjectTranslateLevel
 * in the scene; it makes a holder object under the latter and places the blocks there. UpdateRock
 * is meant to run once a frame and moves every block by the same step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnvRockLvl3Mgr
{
	private List<Transform> listBlocRock = null;
	private string prefixe;
	private DataLevel _dataLevel;
	private UnityEngine.Object ressourceBlock;
	private GameObject objTranslateRock;
	/// <summary>
	/// Scales DataLevel's level coefficient into z units per second.
	/// </summary>
	private float coeffMultRotate = 8f;

	public EnvRockLvl3Mgr()
	{
		this.listBlocRock = new List<Transform>(3);
		this._dataLevel = GameObject.Find("GameObjectLevel").GetComponent<DataLevel>();
		this.prefixe = "HIGH";
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			this.prefixe = "LOW";
		}
		this.objTranslateRock = new GameObject("objTranslateRock");
		this.objTranslateRock.transform.parent = GameObject.Find("GameObjectTranslateLevel").transform;
		this.ressourceBlock = Resources.Load(this.prefixe + "/prefab/Models/Objects/level3/Level_3_Environment_Rocks", typeof(GameObject));
		// Start z values 500, 1100 and 1700 give the 600 spacing that the 1800 jump in UpdateRock
		// keeps.
		this.listBlocRock.Add(this.getNewBlock(new Vector3(470f, -315f, 500f)));
		this.listBlocRock.Add(this.getNewBlock(new Vector3(470f, -315f, 1100f)));
		this.listBlocRock.Add(this.getNewBlock(new Vector3(470f, -315f, 1700f)));
	}

	public void UpdateRock()
	{
		// A front block at z = -e jumps to 1800 - e, which is 600 past the block that was last.
		// The list stays ordered front to back. Only one block is recycled per frame.
		if (this.listBlocRock[0].localPosition.z < 0f)
		{
			Transform transform = this.listBlocRock[0];
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + 1800f);
			transform.localRotation = Quaternion.Euler(0f, (float)this.getRandomAngle(), 0f);
			this.listBlocRock.RemoveAt(0);
			this.listBlocRock.Add(transform);
		}
		// A coefficient of 10, times 8, over a 0.02 s frame moves each block 1.6 units.
		float num = this._dataLevel.getCoeffTranslateLevel() * this.coeffMultRotate * Time.deltaTime;
		// The count 3 matches the three blocks the constructor adds.
		for (int i = 0; i < 3; i++)
		{
			this.listBlocRock[i].localPosition = new Vector3(this.listBlocRock[i].localPosition.x, this.listBlocRock[i].localPosition.y, this.listBlocRock[i].localPosition.z - num);
		}
	}

	/// <summary>
	/// Returns 90, 180 or 270 with equal odds, never 0.
	/// </summary>
	private int getRandomAngle()
	{
		int num = UnityEngine.Random.Range(0, 3);
		int result = 270;
		if (num == 0)
		{
			result = 90;
		}
		else if (num == 1)
		{
			result = 180;
		}
		return result;
	}

	private Transform getNewBlock(Vector3 position)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(this.ressourceBlock, position, Quaternion.Euler(0f, (float)this.getRandomAngle(), 0f)) as GameObject;
		gameObject.transform.localScale = new Vector3(3f, 3f, 3f);
		gameObject.transform.parent = this.objTranslateRock.transform;
		return gameObject.transform;
	}
}
