/*
 * Groups two ZonePartie parts under one speed and serves the first part until it is empty, then
 * the second until reinit. Both parts read and write the public is2D flag, so a 2D run begun in
 * part one carries on into part two.
 */
using UnityEngine;

public class ZoneVitesse {
	
	private float m_vitesse;
	private ZonePartie m_partie1;
	private ZonePartie m_partie2;
	
	private bool inPart1 = true;
	public bool is2D;
	
	public ZoneVitesse(float vitesse, ZonePartie partie1, ZonePartie partie2)
	{
		m_vitesse = vitesse;
		m_partie1 = partie1;
		m_partie2 = partie2;
		
		m_partie1.setRefZoneVitesse(this);
		m_partie2.setRefZoneVitesse(this);
	}
	
	public bool isEmpty()
	{
		return (m_partie1.isEmpty() && m_partie2.isEmpty());
	}
	
	public void reinit()
	{
		inPart1 = true;
		
		m_partie1.reinit();
		m_partie2.reinit();
	}
	
	public void setRefZoneLevel(ZoneLevel zoneLevel)
	{
		m_partie1.setRefZoneLevel(zoneLevel);
		m_partie2.setRefZoneLevel(zoneLevel);
	}
	
	public float getSpeed()
	{
		return m_vitesse;
	}
	
	public int getZone(out float vitesse)
	{
		vitesse = m_vitesse;
		if(inPart1 && m_partie1.isEmpty())
		{
			inPart1 = false;
		}
		if(inPart1)
		{
			return m_partie1.getZone();
		}
		else
		{
			return m_partie2.getZone();
		}
	}
	
	 
}
