/*
 * Builds the zone tables for levels 1 to 3 and forwards getZone to the selected level's ZoneLevel.
 * Every level uses the same three stages at speeds 8, 10 and 12, each with two parts drawing 3D
 * numbers from 1–21 and 2D numbers from 52–66. The levels differ only in which numbers their
 * endless phase excludes.
 */
using UnityEngine;
using System.Collections.Generic;

public class zoneLevels {

	private ZoneLevel m_zoneLvl1;
	private ZoneLevel m_zoneLvl2;
	private ZoneLevel m_zoneLvl3;
	
	private int currentLevel = 0;
	
	private ZoneLevel currentZoneLevel;
	
	public zoneLevels()
	{

	}
	
	private void fillZoneLevel1()
	{
		List<ZoneVitesse> lstZoneVitesse = new List<ZoneVitesse>();
		
		// Only this first part passes true, so each level opens with 51 and then one 3D zone from
		// {1,2,3}.
		lstZoneVitesse.Add(
			new ZoneVitesse(
			8f,
			new ZonePartie(
				new int[3] {1,2,3},
				new int[2] {52,53},
				true),
			new ZonePartie(
				new int[4] {4,5,6,7},
				new int[3] {54,55,56},
				false))
			);
		
		lstZoneVitesse.Add(
			new ZoneVitesse(
			10f,
			new ZonePartie(
				new int[3] {8,9,10},
				new int[2] {57,58},
				false),
			new ZonePartie(
				new int[4] {11,12,13,14},
				new int[3] {59,60,61},
				false))
			);
		
		lstZoneVitesse.Add(
			new ZoneVitesse(
			12f,
			new ZonePartie(
				new int[3] {15,16,17},
				new int[2] {62,63},
				false),
			new ZonePartie(
				new int[4] {18,19,20,21},
				new int[3] {64,65,66},
				false))
			);

		m_zoneLvl1 = new ZoneLevel(lstZoneVitesse);
		// Transitions are 48, 49 or 50 into 2D and 51 back to 3D.
		m_zoneLvl1.setZoneTransition3D2D(new int[3] {48,49,50});
		m_zoneLvl1.setZoneTransition2D3D(51);
		// Removes 54 and 59 from the endless 2D pool only; the stage parts still serve them. This
		// leaves 21 3D and 13 2D endless numbers.
		m_zoneLvl1.setException2D(new int[2] {54, 59});
	}
	
	private void fillZoneLevel2()
	{
		List<ZoneVitesse> lstZoneVitesse = new List<ZoneVitesse>();
		
		lstZoneVitesse.Add(
			new ZoneVitesse(
			8f,
			new ZonePartie(
				new int[3] {1,2,3},
				new int[2] {52,53},
				true),
			new ZonePartie(
				new int[4] {4,5,6,7},
				new int[3] {54,55,56},
				false))
			);
		
		lstZoneVitesse.Add(
			new ZoneVitesse(
			10f,
			new ZonePartie(
				new int[3] {8,9,10},
				new int[2] {57,58},
				false),
			new ZonePartie(
				new int[4] {11,12,13,14},
				new int[3] {59,60,61},
				false))
			);
		
		lstZoneVitesse.Add(
			new ZoneVitesse(
			12f,
			new ZonePartie(
				new int[3] {15,16,17},
				new int[2] {62,63},
				false),
			new ZonePartie(
				new int[4] {18,19,20,21},
				new int[3] {64,65,66},
				false))
			);

		m_zoneLvl2 = new ZoneLevel(lstZoneVitesse);
		m_zoneLvl2.setZoneTransition3D2D(new int[3] {48,49,50});
		m_zoneLvl2.setZoneTransition2D3D(51);
		// The endless pools shrink to 17 3D and 12 2D numbers.
		m_zoneLvl2.setException3D(new int[4] {9,10,11,13});
		m_zoneLvl2.setException2D(new int[3] {57, 58, 61});
	}
	
	private void fillZoneLevel3()
	{
		List<ZoneVitesse> lstZoneVitesse = new List<ZoneVitesse>();
		
		lstZoneVitesse.Add(
			new ZoneVitesse(
			8f,
			new ZonePartie(
				new int[3] {1,2,3},
				new int[2] {52,53},
				true),
			new ZonePartie(
				new int[4] {4,5,6,7},
				new int[3] {54,55,56},
				false))
			);
		
		lstZoneVitesse.Add(
			new ZoneVitesse(
			10f,
			new ZonePartie(
				new int[3] {8,9,10},
				new int[2] {57,58},
				false),
			new ZonePartie(
				new int[4] {11,12,13,14},
				new int[3] {59,60,61},
				false))
			);
		
		lstZoneVitesse.Add(
			new ZoneVitesse(
			12f,
			new ZonePartie(
				new int[3] {15,16,17},
				new int[2] {62,63},
				false),
			new ZonePartie(
				new int[4] {18,19,20,21},
				new int[3] {64,65,66},
				false))
			);

		m_zoneLvl3 = new ZoneLevel(lstZoneVitesse);
		m_zoneLvl3.setZoneTransition3D2D(new int[3] {48,49,50});
		m_zoneLvl3.setZoneTransition2D3D(51);
		// Leaves 17 3D and 14 2D endless numbers; the order of the exceptions does not matter.
		m_zoneLvl3.setException3D(new int[4] {4,2,10,12});
		m_zoneLvl3.setException2D(new int[1] {56});
	}
	
	public void setCurrentLevel(int level)
	{
		// Each call builds a fresh ZoneLevel, so the level restarts from its first stage. Values
		// other than 1 to 3 keep the previous level, and before any valid call getZone has no
		// level to use.
		currentLevel = level;
		if(currentLevel == 1)
		{
			fillZoneLevel1();
			currentZoneLevel = m_zoneLvl1;
		}
		else if(currentLevel == 2)
		{
			fillZoneLevel2();
			currentZoneLevel = m_zoneLvl2;
		}
		else if(currentLevel == 3)
		{
			fillZoneLevel3();
			currentZoneLevel = m_zoneLvl3;
		}
	}
	
	public int getZone(out float vitesse)
	{
		return currentZoneLevel.getZone(out vitesse);
	}
}
