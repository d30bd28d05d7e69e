/*
 * Supplies zone numbers either from the public list listZoneToTest1 or from zoneLevels. When the
 * list has entries, fillZone copies them into a queue and inserts transition zones at each mode
 * change. getZone then pops that queue at speedToTest and refills it when it runs empty, so the
 * test list repeats.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestGame : MonoBehaviour {
	
	#region ZONE_A_TESTER
	
	public int speedToTest = 10;
	private bool modeRandom = false;
	public List<string> listZoneToTest1 = new List<string>();
	
	public List<string> listZoneTemp1 = new List<string>();
	
	public float chance2DZone = 0.25f;
	
	private int[] zoneTransition3D2DLvl1 = new int[3] {48,49,50};
	
	private zoneLevels m_zonesLevels;
	
	private List<List<int>> listZone3DTempLvl1 = new List<List<int>>();
	
	private List<List<int>> listZone2DTempLvl1 = new List<List<int>>();
	
	void fillTabBorneTemp(int[] tabBorne, List<List<int>> listToFill)
	{
		listToFill.Clear();
		int max = tabBorne.Length;
		for(int i = 0; i < max; i += 2)
		{
			int inf = tabBorne[i];
			// Each pair gives inclusive bounds, so {1,3,52,53} becomes [[1,2,3],[52,53]]; the
			// array needs an even length.
			int sup = tabBorne[i+1];
			List<int> listTempIntern = new List<int>();
			for(int j = inf; j <= sup; j++)
			{
				listTempIntern.Add(j);
			}
			listToFill.Add(listTempIntern);
		}
	}
	
	void Awake()
	{	
		m_zonesLevels = new zoneLevels();
		fillZone();
	}
	
	public void setCurrentLevel(string level)
	{
		// The digits are checked in order, so a name containing both 1 and 2 selects level 1. A
		// name with none of the three digits sets no level.
		if(level.IndexOf("1", System.StringComparison.Ordinal) != -1)
		{
			m_zonesLevels.setCurrentLevel(1);
		}
		else if(level.IndexOf("2", System.StringComparison.Ordinal) != -1)
		{
			m_zonesLevels.setCurrentLevel(2);
		}
		else if(level.IndexOf("3", System.StringComparison.Ordinal) != -1)
		{
			m_zonesLevels.setCurrentLevel(3);
		}
	}
	
	public void resetAllZone()
	{
		modeRandom = false;
		listZoneTemp1.Clear();
		listZone3DTempLvl1.Clear();
		listZone2DTempLvl1.Clear();
		fillZone();
	}
	
	void fillZone()
	{
		bool in3D = true;
		for(int i = 0; i < listZoneToTest1.Count; i++)
		{
			// Example: ["5","60","3"] becomes "5", then one of "48"/"49"/"50", "60", "51", "3".
			// Zones 48 to 51 do not change the mode, and because in3D starts true, a leading 2D
			// zone also gets a transition.
			if(int.Parse(listZoneToTest1[i]) < 48)
			{
				if(!in3D)listZoneTemp1.Add("51");
				in3D = true;
			}
			else if(int.Parse(listZoneToTest1[i]) > 51)
			{
				if(in3D)listZoneTemp1.Add(getZoneTransition3D2DLvl1().ToString());
				in3D = false;
			}
			listZoneTemp1.Add(listZoneToTest1[i]);
			modeRandom = true;
		}
	}
	
	public int getZoneTransition3D2DLvl1()
	{
		int len = Random.Range(0,zoneTransition3D2DLvl1.Length);
		return zoneTransition3D2DLvl1[len];
	}
	
	public bool newZoneIs3DByRand()
	{
		float alea = Random.Range(0.0f,1.0f);
		// Returns false with probability chance2DZone, which is about one call in four at 0.25.
		if(alea <= chance2DZone)
		{
			return false;
		}
		return true;
	}
	
	public string getZone(out float speedZone)
	{
		if(modeRandom)
		{
			speedZone = speedToTest;
			return getZoneToTest();
		}
		return m_zonesLevels.getZone(out speedZone).ToString();
	}
	
	public string getZoneToTest()
	{
		// An empty test list returns an empty string rather than refilling an empty queue.
		if(listZoneToTest1.Count == 0)return string.Empty;
		if(listZoneTemp1.Count == 0)fillZone();
		int ind1 = 0;
		string zone1 = listZoneTemp1[ind1];
		listZoneTemp1.RemoveAt(ind1);
		return zone1;
	}
	#endregion
}
