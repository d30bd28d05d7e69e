/*
 * Holds a level's achievements keyed by ID, along with the run counters they are judged on.
 * Gameplay feeds distance, banana grabs, kills and score through the virtual methods, which also
 * keep values measured since the last banana and since the last kill. The index-based accessors
 * map a display index to an ID through listKeyDictionnary, which this class never assigns, so a
 * derived class must fill it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LstAchievmentLvlBase {
	protected Dictionary<int,Achievment> _lstAchievment;
	protected List<int> listKeyDictionnary;
	
	protected int _distanceTotal;
	protected int _scoreTotal;
	protected int _bananeTotal;
	protected int _bananeNoEnemy;
	protected int _distanceNoBanane;
	protected int _enemyKilledTotal;
	protected int _distanceKilledEnemy;
	protected int _distanceWhenKilledEnemy;
	protected int _distanceGrapBananz;
	protected int _bananazWhenKillEnemy;
	
	public LstAchievmentLvlBase() {
		_lstAchievment = new Dictionary<int,Achievment>();
	}
	
	/// <summary>
	/// Clears the run counters only; the achievements and their done flags are kept.
	/// </summary>
	public void reset() {
		this._distanceTotal = 0;
		this._scoreTotal = 0;
		this._bananeTotal = 0;
		this._bananeNoEnemy = 0;
		this._distanceNoBanane = 0;
		this._enemyKilledTotal = 0;
		this._distanceKilledEnemy = 0;
		this._distanceWhenKilledEnemy = 0;
		this._distanceGrapBananz = 0;
		this._bananazWhenKillEnemy = 0;
	}
	
	public int getNbAchievment() {
		return this._lstAchievment.Count;
	}
	
	public int nAchievmentDone() {
		int nbDone = 0;
		Dictionary<int,Achievment>.ValueCollection achies = this._lstAchievment.Values;
		foreach(Achievment ach in achies) {
			if(ach.getIsDone()) {
				nbDone++;
			}
		}
		return nbDone;
	}
	
	public Achievment getAchievmentByID(int id) {
		return this._lstAchievment[id];
	}
	
	public void validAchievmentByID(int id) {
		this._lstAchievment[id].setIsDone(true,false);
	}
	
	public string getTitleAch(int ind) {
		return this._lstAchievment[this.listKeyDictionnary[ind]].getTitle();
	}
	
	public string getDescAch(int ind) {
		return this._lstAchievment[this.listKeyDictionnary[ind]].getDesc();
	}
	
	public bool getIsDone(int ind) {
		return this._lstAchievment[this.listKeyDictionnary[ind]].getIsDone();
	}
	
	public int getIdByInd(int ind) {
		return this._lstAchievment[this.listKeyDictionnary[ind]].getId();
	}
	
	/// <summary>
	/// Distance since the last banana and distance since the last kill are both measured from the
	/// total. For example, a total of 500 with the last grab at 320 gives a _distanceNoBanane of
	/// 180.
	/// </summary>
	public virtual void setCurrentDistance(int distanceCurrent) {
		this._distanceTotal = distanceCurrent;
		this._distanceNoBanane = this._distanceTotal - this._distanceGrapBananz;
		this._distanceKilledEnemy = this._distanceTotal - this._distanceWhenKilledEnemy;
	}
	
	/// <summary>
	/// Bananas since the last kill are recomputed only here. For example, 40 in total after this
	/// grab and 25 at the last kill gives 15. A kill on its own leaves that value unchanged until
	/// the next grab.
	/// </summary>
	public virtual void GrapBananaz(int nbBanane) {
		this._bananeTotal += nbBanane;
		this._distanceGrapBananz = this._distanceTotal;
		this._bananeNoEnemy = this._bananeTotal - this._bananazWhenKillEnemy;
	}
	
	public virtual void killOneMoreEnemy() {
		this._enemyKilledTotal++;
		this._distanceWhenKilledEnemy = this._distanceTotal;
		this._bananazWhenKillEnemy = this._bananeTotal;
	}
	
	public virtual void setScoreTotal(int score) {
		this._scoreTotal = score;
	}
}
