/*
 * Defines the fifteen achievements of one level and marks each done once an inherited counter
 * reaches its point value. Each override first lets the base class update its counters, then
 * compares the new values with the thresholds, so the base call must come first. AchievmentMgr
 * uses this class for levels 1, 2 and 3. The level number is only passed through to each
 * Achievment and from there to StateGame.
 */
using UnityEngine;
using System.Collections.Generic;

public class LstAchievmentLvl1 : LstAchievmentLvlBase
{
	/// <summary>
	/// These ids serve both as dictionary keys and as the ids reported to StateGame. They must stay
	/// distinct, because Dictionary.Add throws on a repeated key.
	/// </summary>
	private const  int LITTLE_RUNNER = 1;
	private const  int BANANAZ_COLLECTOR = 2;
	private const  int BANANAZ_ONLY = 3;
	private const  int BANANAZ_LOVER = 4;
	private const  int MURDERER = 5;
	private const  int NOT_INTERESTED = 6;
	private const  int REAL_PLAYER = 7;
	private const  int REAL_RUNNER = 8;
    private const int BANANAZ_ADDICT = 9;
    private const int MAD_MURDERER = 10;
    private const int AMAZING_PLAYER = 11;
    private const int PEACE_BANANAZ = 12;
    private const int STAY_POOR = 13;
    private const int MASTER_RUNNER = 14;
    private const int BIG_BAWS = 15;

    /// <summary>
    /// Every Achievment stores the level, so StateGame receives the same id together with different
    /// levels. All achievements start not done.
    /// </summary>
    public LstAchievmentLvl1(StateGame stateGame, int level)
	{
        _lstAchievment.Add(LITTLE_RUNNER, new Achievment(LITTLE_RUNNER, "Little Runner", "Run 1000m", 1000, false, stateGame, level));
        _lstAchievment.Add(BANANAZ_COLLECTOR, new Achievment(BANANAZ_COLLECTOR, "Bananaz Collector", "Grab 200 Bananaz", 200, false, stateGame, level));
        _lstAchievment.Add(BANANAZ_ONLY, new Achievment(BANANAZ_ONLY, "Bananaz Only", "Grab 100Bz without killing enemies", 100, false, stateGame, level));
        _lstAchievment.Add(BANANAZ_LOVER, new Achievment(BANANAZ_LOVER, "Bananaz Lover", "Grab 500Bz", 500, false, stateGame, level));
        _lstAchievment.Add(MURDERER, new Achievment(MURDERER, "Murderer", "Kill 40 Enemies", 40, false, stateGame, level));
        _lstAchievment.Add(NOT_INTERESTED, new Achievment(NOT_INTERESTED, "Not interested", "Run 500m without grabbing Bz", 500, false, stateGame, level));
        _lstAchievment.Add(REAL_PLAYER, new Achievment(REAL_PLAYER, "Real Player", "Get 50.000pt", 50000, false, stateGame, level));
        _lstAchievment.Add(REAL_RUNNER, new Achievment(REAL_RUNNER, "Real Runner", "Run 2500m", 2500, false, stateGame, level));
        _lstAchievment.Add(BANANAZ_ADDICT, new Achievment(BANANAZ_ADDICT, "Bananaz Addict", "Grab 1000Bz", 1000, false, stateGame, level));
        _lstAchievment.Add(MAD_MURDERER, new Achievment(MAD_MURDERER, "Mad murderer", "Kill 80 Enemies", 80, false, stateGame, level));
        _lstAchievment.Add(AMAZING_PLAYER, new Achievment(AMAZING_PLAYER, "Amazing Player", "Get 100.000pt", 100000, false, stateGame, level));
        _lstAchievment.Add(PEACE_BANANAZ, new Achievment(PEACE_BANANAZ, "Peace&Bananaz", "Grab 200bz without killing enemies", 200, false, stateGame, level));
        _lstAchievment.Add(STAY_POOR, new Achievment(STAY_POOR, "Stay Poor", "Run 1000m without Bananaz", 1000, false, stateGame, level));
        _lstAchievment.Add(MASTER_RUNNER, new Achievment(MASTER_RUNNER, "Master Runner", "Run 5000m", 5000, false, stateGame, level));
        _lstAchievment.Add(BIG_BAWS, new Achievment(BIG_BAWS, "Big Baws", "Get 150.000pt", 150000, false, stateGame, level));

        // The key list is taken after all fifteen entries are added, so it holds exactly these
        // keys.
        listKeyDictionnary = new List<int>(_lstAchievment.Keys);
    }

    /// <summary>
    /// Each check skips entries already done before calling setIsDone. For example, a total of 2600
    /// m completes LITTLE_RUNNER (1000) and REAL_RUNNER (2500) in the same call, while
    /// MASTER_RUNNER (5000) stays pending.
    /// </summary>
    public override void setCurrentDistance(int distanceCurrent)
    {
        base.setCurrentDistance(distanceCurrent);

        if (!_lstAchievment[LITTLE_RUNNER].getIsDone()
           && _distanceTotal >= _lstAchievment[LITTLE_RUNNER].getPoint())
        {
            _lstAchievment[LITTLE_RUNNER].setIsDone(true);
        }

        if (!_lstAchievment[REAL_RUNNER].getIsDone()
            && _distanceTotal >= _lstAchievment[REAL_RUNNER].getPoint())
        {
            _lstAchievment[REAL_RUNNER].setIsDone(true);
        }

        if (!_lstAchievment[MASTER_RUNNER].getIsDone()
                    && _distanceTotal >= _lstAchievment[MASTER_RUNNER].getPoint())
        {
            _lstAchievment[MASTER_RUNNER].setIsDone(true);
        }

        // This check reads the distance counter kept without bananas, not the total distance.
        if (!_lstAchievment[NOT_INTERESTED].getIsDone()
            && _distanceNoBanane >= _lstAchievment[NOT_INTERESTED].getPoint())
        {
            _lstAchievment[NOT_INTERESTED].setIsDone(true);
        }

        // Needs at least 1000 m in total and a banana total of exactly zero. While _bananeTotal is
        // nonzero, this achievement cannot complete here.
        if (!_lstAchievment[STAY_POOR].getIsDone()
                   && _distanceTotal >= _lstAchievment[STAY_POOR].getPoint()
                   && _bananeTotal == 0)
        {
            _lstAchievment[STAY_POOR].setIsDone(true);
        }
    }

    /// <summary>
    /// The thresholds 200, 500 and 1000 can complete together if one call pushes the total past
    /// several of them.
    /// </summary>
    public override void GrapBananaz(int nbBanane)
    {
        base.GrapBananaz(nbBanane);

        if (!_lstAchievment[BANANAZ_COLLECTOR].getIsDone()
            && _bananeTotal >= _lstAchievment[BANANAZ_COLLECTOR].getPoint())
        {
            _lstAchievment[BANANAZ_COLLECTOR].setIsDone(true);
        }

        if (!_lstAchievment[BANANAZ_LOVER].getIsDone()
            && _bananeTotal >= _lstAchievment[BANANAZ_LOVER].getPoint())
        {
            _lstAchievment[BANANAZ_LOVER].setIsDone(true);
        }

        if (!_lstAchievment[BANANAZ_ADDICT].getIsDone()
           && _bananeTotal >= _lstAchievment[BANANAZ_ADDICT].getPoint())
        {
            _lstAchievment[BANANAZ_ADDICT].setIsDone(true);
        }

        // Both achievements that forbid kills are checked only here, when bananas are grabbed. A
        // kill made before the banana threshold is reached keeps them pending while
        // _enemyKilledTotal is above zero.
        if (!_lstAchievment[BANANAZ_ONLY].getIsDone()
           && _bananeTotal >= _lstAchievment[BANANAZ_ONLY].getPoint() 
           && _enemyKilledTotal == 0)
        {
            _lstAchievment[BANANAZ_ONLY].setIsDone(true);
        }

        if (!_lstAchievment[PEACE_BANANAZ].getIsDone()
           && _bananeTotal >= _lstAchievment[PEACE_BANANAZ].getPoint()
           && _enemyKilledTotal == 0)
        {
            _lstAchievment[PEACE_BANANAZ].setIsDone(true);
        }
    }

    /// <summary>
    /// The thresholds are 40 and 80 kills, compared after the base call has counted this kill.
    /// </summary>
    public override void killOneMoreEnemy()
    {
        base.killOneMoreEnemy();

        if (!_lstAchievment[MURDERER].getIsDone()
            && _enemyKilledTotal >= _lstAchievment[MURDERER].getPoint())
        {
            _lstAchievment[MURDERER].setIsDone(true);
        }

        if (!_lstAchievment[MAD_MURDERER].getIsDone()
            && _enemyKilledTotal >= _lstAchievment[MAD_MURDERER].getPoint())
        {
            _lstAchievment[MAD_MURDERER].setIsDone(true);
        }
    }

    /// <summary>
    /// The score thresholds are 50000, 100000 and 150000. For example, a score total of 120000
    /// completes REAL_PLAYER and AMAZING_PLAYER but leaves BIG_BAWS pending.
    /// </summary>
    public override void setScoreTotal(int score)
    {
        base.setScoreTotal(score);

        if (!_lstAchievment[REAL_PLAYER].getIsDone()
            && _scoreTotal >= _lstAchievment[REAL_PLAYER].getPoint())
        {
            _lstAchievment[REAL_PLAYER].setIsDone(true);
        }

        if (!_lstAchievment[AMAZING_PLAYER].getIsDone()
            && _scoreTotal >= _lstAchievment[AMAZING_PLAYER].getPoint())
        {
            _lstAchievment[AMAZING_PLAYER].setIsDone(true);
        }

        if (!_lstAchievment[BIG_BAWS].getIsDone()
            && _scoreTotal >= _lstAchievment[BIG_BAWS].getPoint())
        {
            _lstAchievment[BIG_BAWS].setIsDone(true);
        }
    }
} 
