/*
 * Singleton that builds three achievement lists, for levels 1 to 3. All three share the one
 * StateGame fetched from RefStateGame when the static instance is created.
 */
using UnityEngine;

public class AchievmentMgr
{
	private LstAchievmentLvl1 _achievmentLvl1;
	private LstAchievmentLvl1 _achievmentLvl2;
	private LstAchievmentLvl1 _achievmentLvl3;
	private StateGame _stateGame;

	/// <summary>
	/// Only the static field initializer calls this constructor, so RefStateGame.Instance must be
	/// usable the first time AchievmentMgr is touched.
	/// </summary>
	AchievmentMgr()
	{
        _stateGame = RefStateGame.Instance.getRefStateGame();

		_achievmentLvl1 = new LstAchievmentLvl1(_stateGame, 1);
		_achievmentLvl2 = new LstAchievmentLvl1(_stateGame, 2);
		_achievmentLvl3 = new LstAchievmentLvl1(_stateGame, 3);
	}

	private static readonly AchievmentMgr instance = new AchievmentMgr();
	public static AchievmentMgr Instance
	{
		get{ return instance; }
	}

	public LstAchievmentLvlBase getLstAchievmentLvl1() { return _achievmentLvl1; }
	public LstAchievmentLvlBase getLstAchievmentLvl2() { return _achievmentLvl2;}
	public LstAchievmentLvlBase getLstAchievmentLvl3() { return _achievmentLvl3;}
}
