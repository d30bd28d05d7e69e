/*
 * openLevel resets the scene for a level: a new ObjMgr pool registered in StaticObjMgr, fresh
 * players, a new DataLevel on GameObjectLevel, then the level file read into it. The DataLevel
 * must be in place before readLevel, which looks it up.
 */
using System;
using UnityEngine;

public class LevelReaderMgr : MonoBehaviour
{
	public void openLevel(string level)
	{
		GameObject gameObject = GameObject.Find("ObjMgr");
		if (gameObject == null)
		{
			gameObject = new GameObject("ObjMgr");
			gameObject.isStatic = true;
		}
		else
		{
			// Destroy is deferred to the end of the frame, so the old and new ObjMgr exist
			// together briefly; StaticObjMgr points at the new one.
			UnityEngine.Object.Destroy(gameObject.GetComponent<ObjMgr>());
		}
		StaticObjMgr._refObjMgr = gameObject.AddComponent<ObjMgr>();
		GameObject[] array = GameObject.FindGameObjectsWithTag("Player");
		for (int i = 0; i < array.Length; i++)
		{
			UnityEngine.Object.DestroyImmediate(array[i]);
		}
		string str = "HIGH";
		bool flag = true;
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			str = "LOW";
			flag = false;
		}
		GameObject gameObject2 = UnityEngine.Object.Instantiate(Resources.Load(str + "/Prefab/Player")) as GameObject;
		gameObject2.name = "player1";
		// A second player is spawned only off mobile and only when the MasterServer component
		// reports two players.
		if (flag)
		{
			MasterServer component = GameObject.Find("GameObjectServerPad").GetComponent<MasterServer>();
			if (component.has2Joueur())
			{
				GameObject gameObject3 = UnityEngine.Object.Instantiate(Resources.Load(str + "/Prefab/Player")) as GameObject;
				gameObject3.name = "player2";
			}
		}
		GameObject gameObject4 = GameObject.Find("GameObjectLevel");
		if (gameObject4 == null)
		{
			gameObject4 = new GameObject("GameObjectLevel");
		}
		DataLevel component2 = gameObject4.GetComponent<DataLevel>();
		if (component2)
		{
			// Removed at once so that readLevel's GetComponent finds the new DataLevel and not the
			// old one.
			UnityEngine.Object.DestroyImmediate(component2);
		}
		gameObject4.transform.position = Vector3.zero;
		gameObject4.AddComponent<DataLevel>();
		LevelReader levelReader = new LevelReader(level);
		levelReader.readLevel();
	}
}
