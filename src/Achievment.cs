/*
 * Holds one achievement's fixed data and its done flag. The first time the achievement is
 * completed, it reports its id and level to the shared StateGame.
 */
using UnityEngine;

public class Achievment
{
	private int _id;
	private string _title;
	private string _desc;
	private int _point;
	private bool _isDone;
	private StateGame _stateGame;
	private int _level;


	public Achievment(int id, string title, string description, int point, bool isDone, StateGame stateGame, int level)
	{
		this._id = id;
		this._title = title;
		this._desc = description;
		this._point = point;
		this._isDone = isDone;
		this._stateGame = stateGame;
		this._level = level;
	}

	public int getId() { return _id; }

	/// <summary>
	/// Completion only goes one way. Once _isDone is true, later calls return at once, so StateGame
	/// hears about each achievement at most once. Passing uploadResult false marks it done without
	/// any report.
	/// </summary>
	public void setIsDone(bool d = true, bool uploadResult = true)
	{
		if (this._isDone)
			return;

		this._isDone = d;

		if (this._isDone && uploadResult)
		{
			Debug.Log(_title+" "+_isDone);
			this._stateGame.addSuccessAchievment(this._id, this._level);
		}
	}
	public bool getIsDone() { return _isDone; }

	public string getTitle() { return this._title; }
	public string getDesc() { return this._desc; }
	/// <summary>
	/// The point value is also the threshold that the achievement lists compare their counters
	/// against.
	/// </summary>
	public int getPoint() { return _point; }
}
