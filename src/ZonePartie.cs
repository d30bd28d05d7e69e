/*
 * Hands out the zones of one stage part, drawing 3D and 2D numbers at random without repeats. It
 * switches mode through the is2D flag shared on its ZoneVitesse. Transition zones come from the
 * ZoneLevel, so both setRef methods must be called before getZone.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZonePartie {
	
	private int[] m_zone3D;
	private int[] m_zone2D;
	private bool first1 = true;
	private bool first = true;
	private List<int> listZone3DTemp;
	private List<int> listZone2DTemp;
	
	private ZoneLevel m_refZoneLevel;
	
	private ZoneVitesse m_refZoneVitesse;

	private bool _display51First;
	
	public ZonePartie(int[] zone3D, int[] zone2D, bool display51First)
	{
		m_zone3D = zone3D;
		m_zone2D = zone2D;
		_display51First = display51First;
		// With display51First the part opens with 51 and then one random 3D zone before free
		// choice begins.
		first = _display51First;
		first1 = _display51First;
		
		listZone3DTemp = new List<int>();
		listZone2DTemp = new List<int>();
		
		for(int i = 0; i < m_zone3D.Length; i++)
		{
			listZone3DTemp.Add(m_zone3D[i]);
		}
		
		for(int i = 0; i < m_zone2D.Length; i++)
		{
			listZone2DTemp.Add(m_zone2D[i]);
		}
	}
	
	public void setRefZoneVitesse(ZoneVitesse refZoneVitesse)
	{
		m_refZoneVitesse = refZoneVitesse;
	}
	
	public void setRefZoneLevel(ZoneLevel refZoneLevel)
	{
		m_refZoneLevel = refZoneLevel;
	}
	
	public bool isEmpty()
	{
		return (listZone3DTemp.Count == 0 && listZone2DTemp.Count == 0);
	}
	
	public void reinit()
	{
		first1 = _display51First;
		first = _display51First;
		
		// Appends to whatever is left, so the full set is restored exactly only when the pools are
		// already empty.
		for(int i = 0; i < m_zone3D.Length; i++)
		{
			listZone3DTemp.Add(m_zone3D[i]);
		}
		
		for(int i = 0; i < m_zone2D.Length; i++)
		{
			listZone2DTemp.Add(m_zone2D[i]);
		}
	}
	
	public int getZone()
	{
		if(m_refZoneVitesse.is2D)
		{
			// Leaves 2D mode once the 2D pool is exhausted by returning the 2D-to-3D transition.
			if(listZone2DTemp.Count == 0 || first)
			{
				m_refZoneVitesse.is2D = false;
				return m_refZoneLevel.getZoneTransition2D3D();
			}
		}
		if(first1)
		{
			first1 = false;
			return 51;
		}
		if(first)
		{
			first = false;
			int ind = Random.Range(0,listZone3DTemp.Count);
			int zone = listZone3DTemp[ind];
			listZone3DTemp.RemoveAt(ind);
			return zone;
		}
		if(!m_refZoneVitesse.is2D)
		{
			// s'il y a encore des zone 2D dispo, on donne le droit à la generation d'une zone 2D
			bool isThereAnother2D = listZone2DTemp.Count > 0;
			int add = 0;
			if(isThereAnother2D)add = 1;

			// The extra slot is the chance to switch to 2D. With three 3D zones and some 2D left
			// the odds are 1 in 4; with no 3D left, the only draw is 0, which equals the count and
			// forces the switch.
			int ind = Random.Range(0,listZone3DTemp.Count + add);
			if(ind == listZone3DTemp.Count)
			{
				m_refZoneVitesse.is2D = true;
				return m_refZoneLevel.getZoneTransition3D2DRandom();
			}
			else
			{
				// This draws a new index, independent of ind.
				int ind1 = Random.Range(0,listZone3DTemp.Count);
				int zone = listZone3DTemp[ind1];
				listZone3DTemp.RemoveAt(ind1);
				return zone;
			}
		}
		else
		{
			int ind = Random.Range(0,listZone2DTemp.Count);
			int zone = listZone2DTemp[ind];
			listZone2DTemp.RemoveAt(ind);
			return zone;
		}
	}
}
