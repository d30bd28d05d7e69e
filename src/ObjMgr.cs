/*
 * Pools scene objects by prefab path and particle effects by integer ID, so instances are reused
 * instead of spawned again. An instance is free when its GameObject is inactive. getObject and
 * getParticule reactivate the first free one, or instantiate a new one and add it to the pool, so
 * callers hand an instance back by deactivating it. Awake must run first: it loads the particle
 * prefabs into an array indexed by ID and makes one pool per ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjMgr : MonoBehaviour
{
	public static readonly int ID_PARTICULE_DEATH_PLAYER = 1;
	public static readonly int ID_PARTICULE_JUMP = 2;
	public static readonly int ID_PARTICULE_SUPER_BANANE = 3;
	public static readonly int ID_PARTICULE_BANANE = 4;
	public static readonly int ID_PARTICULE_RESSORT_A = 5;
	public static readonly int ID_PARTICULE_RESSORT_B = 6;
	public static readonly int ID_PARTICULE_RESSORT_C = 7;
	/// <summary>
	/// Has no initializer, so its value is 0 and it uses slot 0; the IDs run 0 to 7 and fill the
	/// eight particle slots.
	/// </summary>
	public static readonly int ID_PARTICULE_MONSTER_DEATH;
	private Dictionary<string, List<StructGameObjRenderer>> _dictionnaryObj;
	private Dictionary<string, UnityEngine.Object> _dictionnaryRessourceLoad;
	private Dictionary<int, List<StructGameObjParticule>> _dictionnaryParticule;
	private string prefixe;
	private UnityEngine.Object[] arrayObjParticuleID;

	private void Awake()
	{
		this._dictionnaryObj = new Dictionary<string, List<StructGameObjRenderer>>(47);
		this._dictionnaryRessourceLoad = new Dictionary<string, UnityEngine.Object>(47);
		this._dictionnaryParticule = new Dictionary<int, List<StructGameObjParticule>>(8);
		this.prefixe = "HIGH";
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			this.prefixe = "LOW";
		}
		this.arrayObjParticuleID = new UnityEngine.Object[8];
		this.arrayObjParticuleID[ObjMgr.ID_PARTICULE_DEATH_PLAYER] = Resources.Load(this.prefixe + "/Prefab/fx_dead_juky");
		this.arrayObjParticuleID[ObjMgr.ID_PARTICULE_RESSORT_A] = Resources.Load(this.prefixe + "/Prefab/fx_ressort_a");
		this.arrayObjParticuleID[ObjMgr.ID_PARTICULE_RESSORT_B] = Resources.Load(this.prefixe + "/Prefab/fx_ressort_b");
		this.arrayObjParticuleID[ObjMgr.ID_PARTICULE_RESSORT_C] = Resources.Load(this.prefixe + "/Prefab/fx_ressort_c");
		this.arrayObjParticuleID[ObjMgr.ID_PARTICULE_JUMP] = Resources.Load(this.prefixe + "/Prefab/fx_jump");
		this.arrayObjParticuleID[ObjMgr.ID_PARTICULE_MONSTER_DEATH] = Resources.Load(this.prefixe + "/Prefab/Explosion Particule");
		this.arrayObjParticuleID[ObjMgr.ID_PARTICULE_SUPER_BANANE] = Resources.Load(this.prefixe + "/Prefab/fx_super_banane");
		this.arrayObjParticuleID[ObjMgr.ID_PARTICULE_BANANE] = Resources.Load(this.prefixe + "/Prefab/fx_banane");
		this._dictionnaryParticule[ObjMgr.ID_PARTICULE_SUPER_BANANE] = new List<StructGameObjParticule>(10);
		this._dictionnaryParticule[ObjMgr.ID_PARTICULE_BANANE] = new List<StructGameObjParticule>(10);
		this._dictionnaryParticule[ObjMgr.ID_PARTICULE_RESSORT_A] = new List<StructGameObjParticule>(1);
		this._dictionnaryParticule[ObjMgr.ID_PARTICULE_RESSORT_B] = new List<StructGameObjParticule>(1);
		this._dictionnaryParticule[ObjMgr.ID_PARTICULE_RESSORT_C] = new List<StructGameObjParticule>(1);
		this._dictionnaryParticule[ObjMgr.ID_PARTICULE_JUMP] = new List<StructGameObjParticule>(3);
		this._dictionnaryParticule[ObjMgr.ID_PARTICULE_MONSTER_DEATH] = new List<StructGameObjParticule>(5);
		this._dictionnaryParticule[ObjMgr.ID_PARTICULE_DEATH_PLAYER] = new List<StructGameObjParticule>(2);
	}

	public GameObject getObject(string path, out bool isUsed, out StructGameObjRenderer structGameObj)
	{
		// isUsed ends true when a pooled instance was reused and false when a new one was created.
		isUsed = false;
		bool flag = false;
		List<StructGameObjRenderer> list;
		GameObject gameObject;
		if (this._dictionnaryObj.TryGetValue(path, out list))
		{
			flag = true;
			foreach (StructGameObjRenderer current in list)
			{
				gameObject = current._gameObj;
				if (!gameObject.active)
				{
					gameObject.active = true;
					structGameObj = current;
					// Reused objects on layer 25 are set back to the first frame of their clip so
					// the animation replays from the start.
					if (gameObject.layer == 25) {
						Animation component = gameObject.GetComponent<Animation>();
						gameObject.SampleAnimation(component.animation.clip, 0f);
						component.Rewind();
					}
					isUsed = true;
					return gameObject;
				}
			}
		}
		UnityEngine.Object original = null;
		// Each prefab is loaded once per path; later requests reuse the cached reference.
		if (!this._dictionnaryRessourceLoad.TryGetValue(path, out original))
		{
			original = Resources.Load(this.prefixe + "/Prefab/" + path);
			this._dictionnaryRessourceLoad.Add(path, original);
		}
		gameObject = UnityEngine.Object.Instantiate(original) as GameObject;
		// flag tells whether a pool for this path already exists; a new list is made and
		// registered only on the first request for a path.
		if (!flag)
		{
			list = new List<StructGameObjRenderer>(20);
		}
		StructGameObjRenderer item = new StructGameObjRenderer(gameObject, gameObject.GetComponent<ActiveIfNeeded>());
		list.Add(item);
		structGameObj = item;
		if (!flag)
		{
			this._dictionnaryObj.Add(path, list);
		}
		return gameObject;
	}

	public Transform getParticule(int idParticule)
	{
		// The indexer throws KeyNotFoundException for an ID without a pool; only the eight IDs set
		// up in Awake have one.
		List<StructGameObjParticule> list = this._dictionnaryParticule[idParticule];
		foreach (StructGameObjParticule current in list)
		{
			GameObject gameObject = current._gameObj;
			if (!gameObject.active)
			{
				// Time is reset to 0 before activation so the effect restarts.
				current._particleSystem.time = 0f;
				gameObject.active = true;
				return current._transform;
			}
		}
		GameObject gameObject2 = UnityEngine.Object.Instantiate(this.arrayObjParticuleID[idParticule]) as GameObject;
		StructGameObjParticule item = new StructGameObjParticule(gameObject2, gameObject2.GetComponent<ParticleSystem>());
		list.Add(item);
		return item._transform;
	}
}
