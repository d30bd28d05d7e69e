/*
 * Describes one zone: its size in cells, a 3D flag, a speed and a list of object entries filled
 * through addObj. setGameObjectZone binds the zone to a scene object, records its local and global
 * Z bounds and parents each entry to it. display then places each entry, and DeleteZone
 * deactivates them and destroys the zone object.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataZone{

	private string m_name; // Nom de la Zone
	private int m_nbCaseW;
	private int m_nbCaseH;
	private int m_nbCaseZ;
	private bool is3D = true;
	private GameObject zoneOrigin;
	private List<DataObj> m_lstObj;
	private Transform transformCurrentZone;
	private float m_speed;
	
	private int originZ;
	private int origineZGlobal; // Position Z en global
	private int endZGlobal; // Définis la position Z à atteindre

	public DataZone(string name,
					int nbCaseW,
					int nbCaseH,
					int nbCaseZ,
					bool _is3D){
		m_name = name;
		m_nbCaseW = nbCaseW;
		m_nbCaseH = nbCaseH;
		m_nbCaseZ = nbCaseZ;
		is3D = _is3D;
		m_lstObj = new List<DataObj>(50);
	}

	public DataZone copy(){
		DataZone copyZone = new DataZone(m_name,
		             			 		 m_nbCaseW,
		             			 		 m_nbCaseH,
		             			 		 m_nbCaseZ,
										 is3D);
		// setLstObj appends a copy of each entry, so the new zone shares no DataObj with this one;
		// the copies stay unparented until setGameObjectZone is called on the new zone.
		copyZone.setLstObj(m_lstObj);		 	  
		return copyZone;
	}
	
	public void DeleteZone(){
		foreach(DataObj obj in m_lstObj){
			obj.DeleteObj();
		}
		// Entries were unparented by DeleteObj first, so destroying the zone object does not take
		// them with it.
		GameObject.Destroy(zoneOrigin);
	}
	
	public void setLstObj(List<DataObj> dataObj){
		foreach(DataObj obj in dataObj){
			m_lstObj.Add(obj.copy());
		}
	}
	
	public void setGameObjectZone(GameObject zone){
		zoneOrigin = zone;
		transformCurrentZone = zoneOrigin.transform;
		originZ = (int)transformCurrentZone.localPosition.z;
		origineZGlobal = (int)transformCurrentZone.position.z;
		// For a zone at global Z 40.7 with m_nbCaseZ 10, the start is 40 and the end is 50, since
		// the position is truncated to int.
		endZGlobal = (int)transformCurrentZone.position.z+m_nbCaseZ;
		// Set all GameObject the parent current zone
		// Donc la transformation appliqué aux zones seront appliqué aux objets
		foreach(DataObj obj in m_lstObj){
			// Needed before display, which parents each object to this stored transform; without
			// it objects are placed with no parent.
			obj.setParentGameObject(zone);
		}
	}

	public bool getIs3D(){
		return is3D;
	}
	public int getNbCaseW(){
		return m_nbCaseW;
	}	
	public int getOriginZ(){
		return originZ;
	}
	public int getOriginZGlobal(){
		return origineZGlobal;
	}
	public int getEndZGlobal(){
		return endZGlobal;
	}	
	
	public void display(){
		
		foreach(DataObj obj in m_lstObj){
			obj.display(is3D);
		}
	}
	
	public void setSpeed(float _speed){
		m_speed = _speed;
	}	
	public float getSpeed(){
		return m_speed;
	}

	/// Database
	public void addObj(string pathObj,
					   Vector3 position,
					   Vector3 rotation,
					   bool isAnim,
					   Vector3 animation,
					   Vector3 scale){
		DataObj dataObj = new DataObj(pathObj,
					 				  position,
					 				  rotation,
					 				  isAnim,
					 				  animation,
					 				  scale);
		
		m_lstObj.Add(dataObj);
	}
	
	public int getProfondeurZ(){
		return m_nbCaseZ;
	}
	
	public string getName(){
		return m_name;
	}
}
