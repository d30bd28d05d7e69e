/*
 * Tracks a player's distance, banana count, bonus and total. Each setter recomputes the total as
 * bananas + distance×10 + bonus until endLevel freezes it. endLevel banks the bananas in
 * DataPlayer, multiplies them by one plus the level's completed achievements, and passes the final
 * score to that level's achievement list. The Absolu setters write their values even after the
 * freeze.
 */
using UnityEngine;

public class ScorePlayer1
{
	private int m_distance = 0;
	private int m_banane = 0;
	private int m_bonus = 0;
	private int m_totalScore = 0;

	private bool isEnd;
	private int XP = 0;
	private int _idJoueur;
	private MasterServer m_masterServer;
	private ScorePlayer1(int nJ)
	{
		_idJoueur = nJ;
		m_masterServer = RefStateGame.Instance.getRefStateGame().getMasterServer();
	}

	/// <summary>
	/// These instances are built during type initialisation, so RefStateGame must already return a
	/// master server when the class is first touched. P1 and the multiplayer instance both use
	/// player index 0.
	/// </summary>
	private static readonly ScorePlayer1 instanceP1 = new ScorePlayer1(0);
	private static readonly ScorePlayer1 instanceP2 = new ScorePlayer1(1);
	private static readonly ScorePlayer1 instancePMulti = new ScorePlayer1(0);
	

	public void reset()
	{
		XP = 0;

		// flag vraiment necessaire si on appelle cette methode a chaque recommencement de partie
		isEnd = false;

		m_distance = 0;
		m_banane = 0;
		m_bonus = 0;
		m_totalScore = 0;
	}

	public int getXPLevel()
	{
		return XP;
	}

	public void endLevel (int nLevel)
	{
		// Because of isEnd, repeat calls do nothing, so bananas are banked and achievements
		// updated only once until reset.
		if(isEnd)return;
		DataPlayer.Instance.incrBanane(m_banane);

		int multXPLevel = 1;
		if(nLevel == 1)
			multXPLevel += AchievmentMgr.Instance.getLstAchievmentLvl1().nAchievmentDone();
		else if(nLevel == 2)
			multXPLevel += AchievmentMgr.Instance.getLstAchievmentLvl2().nAchievmentDone();
		else if(nLevel == 3)
			multXPLevel += AchievmentMgr.Instance.getLstAchievmentLvl3().nAchievmentDone();

		XP = multXPLevel - 1;
		// Example: 30 bananas, distance 12, bonus 50 and two achievements done give multiplier 3,
		// XP 2 and score 90 + 120 + 50 = 260. Levels other than 1 to 3 keep multiplier 1 and XP 0.
		int score = m_banane*multXPLevel + m_distance*10 + m_bonus;
		setScore(m_banane*multXPLevel + m_distance*10 + m_bonus);

		if(nLevel == 1)
			AchievmentMgr.Instance.getLstAchievmentLvl1().setScoreTotal(score);
		else if(nLevel == 2)
			AchievmentMgr.Instance.getLstAchievmentLvl2().setScoreTotal(score);
		else if(nLevel == 3)
			AchievmentMgr.Instance.getLstAchievmentLvl3().setScoreTotal(score);

		isEnd = true;
	}

	public void setNbBanane(int nBanane)
	{
		if(!isEnd)
		{
			m_banane = nBanane;
			setScore(m_banane + m_distance*10 + m_bonus);

			InfoClient infoClient = m_masterServer.getInfoClientByInd(_idJoueur);
			// Sends the new count as "_nbBanane;N;" to the client registered at this player's
			// index, and skips the send when no such client exists.
			if(infoClient != null)m_masterServer.sendDataToClient(infoClient.m_client,"_nbBanane;" + m_banane + ";");
		}
	}

	public void setDistance(int distance)
	{
		if(!isEnd){
			m_distance = distance;
			setScore (m_banane + m_distance*10 + m_bonus);
		}
	}

	public void setBonus(int bonus)
	{
		if(!isEnd){
			m_bonus = bonus;
			setScore (m_banane + m_distance*10 + m_bonus);
		}
	}
	
	public void setBonusAbsolu(int bonus)
	{
		m_bonus = bonus;
	}

	public void setDistanceAbsolu(int distance)
	{
		m_distance = distance;
	}
	
	public void setXPAbsolu(int x)
	{
		XP = x;
	}

	public void setScoreAbsolu(int score)
	{
		m_totalScore = score;
	}

	public void setNbBananeAbsolu (int nBanane)
	{
		m_banane = nBanane;
	}

	public int getNbBanane()
	{
		return m_banane;
	}

	public int getDistance()
	{
		return m_distance;
	}

	public int getBonus()
	{
		return m_bonus;
	}

	public int getScore()
	{
		return m_totalScore;
	}

	private void setScore(int score)
	{
		if(!isEnd){
			this.m_totalScore = score;
		}
	}

	public static ScorePlayer1 InstanceP1
	{
		get
		{
			return instanceP1;
		}
	}

	public static ScorePlayer1 InstancePMulti
	{
		get
		{
			return instancePMulti;
		}
	}

	public static ScorePlayer1 InstanceP2
	{
		get
		{
			return instanceP2;
		}
	}
}
