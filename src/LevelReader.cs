/*
 * Builds a level's zones from an XML text asset under Resources/Level and registers them on the
 * DataLevel of GameObjectLevel, which must already exist. Each non-comment child of the root
 * element is a zone; its grid attributes and is3D flag make a DataZone. Each child of a zone
 * becomes one object, with a prefab path, an animation flag and optional position, rotation, scale
 * and animation elements. Before an object is added, its path passes through
 * changePathObjItemBought, which swaps upgraded item prefabs the player has not bought for the
 * base ones.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;

public class LevelReader
{
	private string m_nameLevel;

	public LevelReader(string nameLevel)
	{
		this.m_nameLevel = nameLevel;
	}

	public void readLevel()
	{
		// Resources.Load returns null for a missing asset and the next line then throws, so the
		// name must match a text asset.
		TextAsset textAsset = Resources.Load("Level/" + this.m_nameLevel) as TextAsset;
		MemoryStream input = new MemoryStream(textAsset.bytes);
		XmlReader reader = XmlReader.Create(input);
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.Load(reader);
		XmlNode documentElement = xmlDocument.DocumentElement;
		XmlNodeList childNodes = documentElement.ChildNodes;
		DataLevel component = GameObject.Find("GameObjectLevel").GetComponent<DataLevel>();
		for (int i = 0; i < childNodes.Count; i++)
		{
			// Comment nodes are skipped only at this level; each child inside a zone must be an
			// element carrying the path and is_anim attributes.
			if (childNodes[i].NodeType != XmlNodeType.Comment)
			{
				int num = int.Parse(childNodes[i].Attributes.GetNamedItem("gridW").Value);
				int num2 = int.Parse(childNodes[i].Attributes.GetNamedItem("gridH").Value);
				// gridZ is stored doubled: a gridZ of 5 becomes 10.
				int num3 = int.Parse(childNodes[i].Attributes.GetNamedItem("gridZ").Value) * 2;
				string value = childNodes[i].Attributes.GetNamedItem("name").Value;
				// Only the exact text True sets the flag; true or 1 give false. is_anim below
				// follows the same rule.
				bool value2 = childNodes[i].Attributes.GetNamedItem("is3D").Value == "True";
				DataZone dataZone = new DataZone(value, num, num2, num3, value2);
				XmlNodeList childNodes2 = childNodes[i].ChildNodes;
				for (int j = 0; j < childNodes2.Count; j++)
				{
					XmlAttributeCollection attributes = childNodes2[j].Attributes;
					string value3 = attributes.GetNamedItem("path").Value;
					bool is_anim = attributes.GetNamedItem("is_anim").Value == "True";
					XmlNodeList childNodes3 = childNodes2[j].ChildNodes;
					// Elements left out keep these defaults: zero position, rotation and
					// animation, and unit scale. Unknown element names are ignored, and a repeated
					// element overrides the earlier one.
					Vector3 position = default(Vector3);
					Vector3 rotation = default(Vector3);
					Vector3 scale = new Vector3(1f, 1f, 1f);
					Vector3 animation = default(Vector3);
					for (int k = 0; k < childNodes3.Count; k++)
					{
						if (childNodes3[k].Name == "position")
						{
							// The level files write decimals with a point, whatever the device's culture.
							float x = float.Parse(childNodes3[k].Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
							float y = float.Parse(childNodes3[k].Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
							float z = float.Parse(childNodes3[k].Attributes.GetNamedItem("z").Value, CultureInfo.InvariantCulture);
							position = new Vector3(x, y, z);
						}
						else if (childNodes3[k].Name == "rotation")
						{
							float x2 = float.Parse(childNodes3[k].Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
							float y2 = float.Parse(childNodes3[k].Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
							float z2 = float.Parse(childNodes3[k].Attributes.GetNamedItem("z").Value, CultureInfo.InvariantCulture);
							rotation = new Vector3(x2, y2, z2);
						}
						else if (childNodes3[k].Name == "scale")
						{
							float x3 = float.Parse(childNodes3[k].Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
							float y3 = float.Parse(childNodes3[k].Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
							float z3 = float.Parse(childNodes3[k].Attributes.GetNamedItem("z").Value, CultureInfo.InvariantCulture);
							scale = new Vector3(x3, y3, z3);
						}
						else if (childNodes3[k].Name == "animation")
						{
							float x4 = float.Parse(childNodes3[k].Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
							float y4 = float.Parse(childNodes3[k].Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
							float z4 = float.Parse(childNodes3[k].Attributes.GetNamedItem("z").Value, CultureInfo.InvariantCulture);
							animation = new Vector3(x4, y4, z4);
						}
					}
					value3 = this.changePathObjItemBought(value3);
					dataZone.addObj(value3, position, rotation, is_anim, animation, scale);
				}
				component.addZone(dataZone);
			}
		}
	}

	/// <summary>
	/// Only paths containing Items, matched without regard to case, are changed. The markers are
	/// tested in order and the first one found decides. If its item is not bought, the path becomes
	/// the matching base prefab; otherwise it is returned unchanged. A path holding C_Star with
	/// STAR_1_C not bought becomes the Item_3_Star_WM path. Paths with no marker pass through as
	/// they are.
	/// </summary>
	private string changePathObjItemBought(string m_pathObj)
	{
		DataPlayer instance = DataPlayer.Instance;
		if (m_pathObj.IndexOf("Items", StringComparison.OrdinalIgnoreCase) != -1)
		{
			if (m_pathObj.IndexOf("B_Banane", StringComparison.OrdinalIgnoreCase) != -1)
			{
				if (!instance.itemIsBought(ItemMgr.BANANE_1_B))
				{
					m_pathObj = "Models/Objects/Items/Item_1_A_Banane_WM";
				}
			}
			else if (m_pathObj.IndexOf("C_Banane", StringComparison.OrdinalIgnoreCase) != -1)
			{
				if (!instance.itemIsBought(ItemMgr.BANANE_1_C))
				{
					m_pathObj = "Models/Objects/Items/Item_1_A_Banane_WM";
				}
			}
			else if (m_pathObj.IndexOf("B_SuperBanane", StringComparison.OrdinalIgnoreCase) != -1)
			{
				if (!instance.itemIsBought(ItemMgr.SUPER_BANANE_1_B))
				{
					m_pathObj = "Models/Objects/Items/Item_2_A_SuperBanane_WM";
				}
			}
			else if (m_pathObj.IndexOf("C_SuperBanane", StringComparison.OrdinalIgnoreCase) != -1)
			{
				if (!instance.itemIsBought(ItemMgr.SUPER_BANANE_1_C))
				{
					m_pathObj = "Models/Objects/Items/Item_2_A_SuperBanane_WM";
				}
			}
			else if (m_pathObj.IndexOf("B_Star", StringComparison.OrdinalIgnoreCase) != -1)
			{
				if (!instance.itemIsBought(ItemMgr.STAR_1_B))
				{
					m_pathObj = "Models/Objects/Items/Item_3_Star_WM";
				}
			}
			else if (m_pathObj.IndexOf("C_Star", StringComparison.OrdinalIgnoreCase) != -1)
			{
				if (!instance.itemIsBought(ItemMgr.STAR_1_C))
				{
					m_pathObj = "Models/Objects/Items/Item_3_Star_WM";
				}
			}
			else if (m_pathObj.IndexOf("B_Magnet", StringComparison.OrdinalIgnoreCase) != -1)
			{
				if (!instance.itemIsBought(ItemMgr.MAGNET_1_B))
				{
					m_pathObj = "Models/Objects/Items/Item_4_A_Magnet_WM";
				}
			}
			else if (m_pathObj.IndexOf("C_Magnet", StringComparison.OrdinalIgnoreCase) != -1)
			{
				if (!instance.itemIsBought(ItemMgr.MAGNET_1_C))
				{
					m_pathObj = "Models/Objects/Items/Item_4_A_Magnet_WM";
				}
			}
			else if (m_pathObj.IndexOf("B_Deltaplane", StringComparison.OrdinalIgnoreCase) != -1)
			{
				if (!instance.itemIsBought(ItemMgr.DELTAPLANE_B))
				{
					m_pathObj = "Models/Objects/Items/Item_5_A_Deltaplane_WM";
				}
			}
			else if (m_pathObj.IndexOf("C_Deltaplane", StringComparison.OrdinalIgnoreCase) != -1 && !instance.itemIsBought(ItemMgr.DELTAPLANE_C))
			{
				m_pathObj = "Models/Objects/Items/Item_5_A_Deltaplane_WM";
			}
		}
		return m_pathObj;
	}
}
