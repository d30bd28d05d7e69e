/*
 * Hands out left or right side decoration blocks, picking one of four shapes at random while
 * steering away from the last two picks. Instances are pooled per shape and side. The constructor
 * turns the level name into a level number, chooses HIGH or LOW assets by platform and loads the
 * eight side prefabs; getNewBlocDecor then reuses an inactive instance or creates one. Pools never
 * shrink, and a block is free again once something deactivates it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DecorMgr
{
	private List<StructGameObjMeshFilter> listBlocDecor1;
	private List<StructGameObjMeshFilter> listBlocDecor2;
	private List<StructGameObjMeshFilter> listBlocDecor3;
	private List<StructGameObjMeshFilter> listBlocDecor4;
	private List<StructGameObjMeshFilter> listBlocDecor5;
	private List<StructGameObjMeshFilter> listBlocDecor6;
	private List<StructGameObjMeshFilter> listBlocDecor7;
	private List<StructGameObjMeshFilter> listBlocDecor8;
	/// <summary>
	/// Shape indexes (0 to 3) of the two most recent picks, shared by both sides; -1 means no pick
	/// yet.
	/// </summary>
	private int idLastBloc = -1;
	private int idLastBlocCote = -1;
	/// <summary>
	/// Slots 0 to 3 hold the pools for left shapes 1 to 4 and slots 4 to 7 the right shapes,
	/// matching listObjectSideBlock.
	/// </summary>
	private List<StructGameObjMeshFilter>[] arrayList;
	private string prefixe;
	private int _currentLevel;
	private UnityEngine.Object[] listObjectSideBlock;

	public DecorMgr(string currentLevel)
	{
		// Digits are tested in the order 1, 2, 0, so a name holding both 1 and 2 gives level 1;
		// with none of them _currentLevel stays 0 and the level 1 prefabs load.
		if (currentLevel.IndexOf("1", StringComparison.Ordinal) != -1) {
			this._currentLevel = 1;
		}
		else if (currentLevel.IndexOf("2", StringComparison.Ordinal) != -1) {
			this._currentLevel = 2;
		}
		else if (currentLevel.IndexOf("0", StringComparison.Ordinal) != -1) {
			this._currentLevel = 0;
		}
		this.listObjectSideBlock = new UnityEngine.Object[8];
		this.listBlocDecor1 = new List<StructGameObjMeshFilter>(6);
		this.listBlocDecor2 = new List<StructGameObjMeshFilter>(6);
		this.listBlocDecor3 = new List<StructGameObjMeshFilter>(6);
		this.listBlocDecor4 = new List<StructGameObjMeshFilter>(6);
		this.listBlocDecor5 = new List<StructGameObjMeshFilter>(6);
		this.listBlocDecor6 = new List<StructGameObjMeshFilter>(6);
		this.listBlocDecor7 = new List<StructGameObjMeshFilter>(6);
		this.listBlocDecor8 = new List<StructGameObjMeshFilter>(6);
		this.arrayList = new List<StructGameObjMeshFilter>[8];
		this.arrayList[0] = this.listBlocDecor1;
		this.arrayList[1] = this.listBlocDecor2;
		this.arrayList[2] = this.listBlocDecor3;
		this.arrayList[3] = this.listBlocDecor4;
		this.arrayList[4] = this.listBlocDecor5;
		this.arrayList[5] = this.listBlocDecor6;
		this.arrayList[6] = this.listBlocDecor7;
		this.arrayList[7] = this.listBlocDecor8;
		this.prefixe = "HIGH";
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			this.prefixe = "LOW";
		}
		for (int i = 0; i < 4; i++)
		{
			if (this._currentLevel == 1 || this._currentLevel == 0)
			{
				this.listObjectSideBlock[i] = Resources.Load(this.prefixe + "/Prefab/Models/Objects/Level1/Level_1_Side_Block_" + (i + 1) + "_left");
			}
			else if (this._currentLevel == 2)
			{
				this.listObjectSideBlock[i] = Resources.Load(this.prefixe + "/Prefab/Models/Objects/Level2/Level_2_Side_Block_" + (i + 1) + "_left");
			}
		}
		for (int j = 4; j < 8; j++)
		{
			if (this._currentLevel == 1 || this._currentLevel == 0)
			{
				this.listObjectSideBlock[j] = Resources.Load(this.prefixe + "/Prefab/Models/Objects/Level1/Level_1_Side_Block_" + (j - 4 + 1) + "_right");
			}
			else if (this._currentLevel == 2)
			{
				this.listObjectSideBlock[j] = Resources.Load(this.prefixe + "/Prefab/Models/Objects/Level2/Level_2_Side_Block_" + (j - 4 + 1) + "_right");
			}
		}
	}

	public GameObject getNewBlocDecor(bool isLeft)
	{
		int num = UnityEngine.Random.Range(0, 4);
		if (this.idLastBloc == num || this.idLastBlocCote == num)
		{
			// At most two shapes are excluded, so two to four candidates remain. The chosen one is
			// then shifted: 0 becomes 3, 3 becomes 2, 1 becomes 0, 2 becomes 1. With last picks 1
			// and 2 the candidates are 0 and 3, giving 3 or 2.
			List<int> list = new List<int>(10);
			for (int i = 0; i < 4; i++)
			{
				if (i != this.idLastBloc && i != this.idLastBlocCote)
				{
					list.Add(i);
				}
			}
			num = list[UnityEngine.Random.Range(0, list.Count)];
			if (num == 0)
			{
				num = 3;
			}
			else if (num == 3)
			{
				num = 2;
			}
			else
			{
				num--;
			}
		}
		// History keeps the shape before the right-side offset, so the same shape on either side
		// counts as a repeat.
		this.idLastBlocCote = this.idLastBloc;
		this.idLastBloc = num;
		if (!isLeft)
		{
			num += 4;
		}
		List<StructGameObjMeshFilter> list2 = this.arrayList[num];
		foreach (StructGameObjMeshFilter current in list2)
		{
			if (!current._gameObj.active)
			{
				current._gameObj.active = true;
				current.enableAllMeshFilter();
				return current._gameObj;
			}
		}
		// Reached only when every pooled instance of this shape is active; the new one joins the
		// pool.
		if (this._currentLevel != 3)
		{
			UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(this.listObjectSideBlock[num]) as UnityEngine.GameObject;
			StructGameObjMeshFilter item = new StructGameObjMeshFilter(gameObject, gameObject.GetComponentsInChildren<MeshFilter>());
			this.arrayList[num].Add(item);
			return gameObject;
		}
		return null;
	}
}
