/*
 * Produces one level's zone sequence in two phases. First it plays each ZoneVitesse in list order,
 * returning the 2D-to-3D transition zone at the next stage's speed whenever a stage runs out. When
 * every stage is empty it moves to an endless phase at speed 12: a transition and three 3D zones,
 * then a transition and two 2D zones, repeated. That phase draws from 1–21 and 52–66 minus the
 * configured exceptions.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZoneLevel {

	private List<ZoneVitesse> m_listZoneVitesseLvl;
	private int currentZoneVitesse;
	
	private int[] m_zoneTransition3D2D;
	private int m_zoneTransition2D3D;
	
	private bool isFinish = false;
	private List<int> listZone3DFinal;
	private List<int> listZone2DFinal;
	private List<int> listTemp3DFinal;
	private List<int> listTemp2DFinal;
	
	private bool mode3D;
	private int nSuite;
	
	/// <summary>
	/// Registers itself with every stage so their parts can ask it for transition zones. Both
	/// transition setters must be called before the first getZone.
	/// </summary>
	public ZoneLevel(List<ZoneVitesse> listZoneVitesse)
	{
		m_listZoneVitesseLvl = new List<ZoneVitesse>();
		currentZoneVitesse = 0;
		
		listZone3DFinal = new List<int>();
		listZone2DFinal = new List<int>();
		
		listTemp3DFinal = new List<int>();
		listTemp2DFinal = new List<int>();
		
		for(int i = 1; i < 22; i++)
		{
			listZone3DFinal.Add(i);
		}

		for(int i = 52; i < 67; i++)
		{
			listZone2DFinal.Add(i);
		}

		for(int i = 0; i < listZoneVitesse.Count; i++)
		{
			m_listZoneVitesseLvl.Add(listZoneVitesse[i]);
			listZoneVitesse[i].setRefZoneLevel(this);
		}
	}
	
	public int getZone(out float vitesse)
	{
		if(isFinish)
		{
			vitesse = 12f;
			
			// context 3D
			if(mode3D)
			{
				// on fait une transition avant d'afficher les zones 3D
				if(nSuite == -1)
				{
					nSuite = 0;
					return getZoneTransition2D3D();
				}
				
				// Draws without repeats from a pool that is refilled at each switch, so a 3D run
				// needs at least three pool entries and a 2D run needs two.
				int ind = Random.Range(0,listTemp3DFinal.Count);
				int zone = listTemp3DFinal[ind];
				listTemp3DFinal.RemoveAt(ind);
				
				nSuite++; 
				
				// au bout de 3 nombres, on passe en mode 2D, en faisant des initialistaions pour le mode 2D
				if(nSuite == 3)
				{
					mode3D = false;
					// -1 marks that the next call returns a transition before the run begins,
					// giving for example 51, 7, 15, 3, then 49, 60, 52, then 51 again.
					nSuite = -1;
					listTemp2DFinal.Clear();
					foreach(int i1 in listZone2DFinal)
					{
						listTemp2DFinal.Add(i1);
					}
				}
				
				return zone;
			}
			
			// context 2D
			else
			{
				// avant de passer en mode 2D, on rajoute une transition
				if(nSuite == -1)
				{
					nSuite = 0;
					return getZoneTransition3D2DRandom();
				}
				
				int ind = Random.Range(0,listTemp2DFinal.Count);
				int zone = listTemp2DFinal[ind];
				listTemp2DFinal.RemoveAt(ind);
				
				nSuite++; 
				
				// au bout de 2 nombres, on passe en mode 3D
				if(nSuite == 2)
				{
					mode3D = true;
					nSuite = -1;
					listTemp3DFinal.Clear();
					foreach(int i2 in listZone3DFinal)
					{
						listTemp3DFinal.Add(i2);
					}
				}
				return zone;
			}
			
		}
		else
		{
			if(m_listZoneVitesseLvl[currentZoneVitesse].isEmpty())
			{
				currentZoneVitesse++;
				// After the last stage, this primes the 3D pool and recurses once; because nSuite
				// is -1, that call returns the 2D-to-3D transition.
				if(currentZoneVitesse >= m_listZoneVitesseLvl.Count)
				{
					isFinish = true;
					mode3D = true;
					nSuite = -1;
					
					foreach(int i in listZone3DFinal)
					{
						listTemp3DFinal.Add(i);
					}
					
					return getZone(out vitesse);
				}
				vitesse = m_listZoneVitesseLvl[currentZoneVitesse].getSpeed();
				// A stage change returns a transition instead of the new stage's first zone; that
				// zone comes on the next call.
				return m_zoneTransition2D3D;
			}
			
			return m_listZoneVitesseLvl[currentZoneVitesse].getZone(out vitesse);
		}
	}
	
	public void setException2D(int[] zoneException2D)
	{
		for(int i = 0; i < zoneException2D.Length; i++)
		{
			// Exceptions only prune the endless-phase pools, not the stage parts' arrays. A value
			// that is not present is ignored.
			listZone2DFinal.Remove(zoneException2D[i]);
		}
	}
	
	public void setException3D(int[] zoneException3D)
	{
		for(int i = 0; i < zoneException3D.Length; i++)
		{
			listZone3DFinal.Remove(zoneException3D[i]);
		}
	}
	
	public void setZoneTransition3D2D(int[] zoneTransition3D2D)
	{
		m_zoneTransition3D2D = zoneTransition3D2D;
	}
	
	public int getZoneTransition3D2DRandom()
	{
		return m_zoneTransition3D2D[Random.Range(0,m_zoneTransition3D2D.Length)];
	}
	
	public void setZoneTransition2D3D(int zoneTransition2D3D)
	{
		m_zoneTransition2D3D = zoneTransition2D3D;
	}
	
	public int getZoneTransition2D3D()
	{
		return m_zoneTransition2D3D;
	}
}
