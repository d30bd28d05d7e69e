/*
 * Stores DataZone objects keyed by name and tracks the largest getNbCaseW seen among them,
 * starting from 0. getZoneByLabel returns copy() of the stored zone and throws
 * KeyNotFoundException for an unknown label.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZoneMgr
{
	private Dictionary<string, DataZone> m_lstZone;

	private int m_nbCaseWMax;

	public ZoneMgr()
	{
		m_lstZone = new Dictionary<string, DataZone>();
	}

	public DataZone getZoneByLabel(string label)
	{
		return m_lstZone[label].copy();
	}

	public int getNbCaseWMax()
	{
		return m_nbCaseWMax;
	}

	public void addZone(DataZone zone)
	{
		// A duplicate zone name throws here, before the maximum width is updated.
		m_lstZone.Add(zone.getName(), zone);
		if(m_nbCaseWMax < zone.getNbCaseW())
		{
			m_nbCaseWMax = zone.getNbCaseW();
		}
	}
}
