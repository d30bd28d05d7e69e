using UnityEngine;
/// <summary>
/// Describes one placed object in a section. The scene object is taken from the pool only in
/// display and put back in DeleteObj.
/// </summary>
public class DataObj{
	private string m_pathObj;
	private Vector3 m_position;
	private Vector3 m_rotation;
	private bool m_isAnim;
	private Vector3 m_animation;
	private Vector3 m_scale;
	private GameObject m_gameObject;

	private GameObject m_parent;
	private ObjMgr refObjMgr;
	private Transform transformParent;
	
	public DataObj (string pathObj,
					Vector3 position,
					Vector3 rotation,
					bool isAnim,
					Vector3 animation,
					Vector3 scale){
		
		m_pathObj = pathObj;
		m_position = position;
		m_rotation = rotation;
		m_isAnim = isAnim;
		m_animation = animation;
		m_scale = scale;
		
		// The manager is read once here, so StaticObjMgr._refObjMgr must be set before any DataObj
		// is built, copies included.
		refObjMgr = StaticObjMgr._refObjMgr;				
	}

	public DataObj copy(){
		// Only the description is copied. The copy has no parent or scene object, so it needs
		// setParentGameObject before display.
		return new DataObj(m_pathObj,
			               m_position,
			               m_rotation,
			               m_isAnim,
			               m_animation,
			               m_scale);
	}
	/// <summary>
	/// The functions sets the GameObject off
	/// </summary>
	public void DeleteObj(){
		if(m_gameObject != null){
			// Rotation, scale and parent are reset so the next user of this pooled object starts
			// neutral. Position is not reset because display always sets it.
			m_gameObject.transform.eulerAngles = Vector3.zero;
			m_gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			m_gameObject.transform.parent = null;
			m_gameObject.active = false;			
		}
	}
	
	public void setParentGameObject(GameObject parent){		
		m_parent = parent;
		transformParent = m_parent.transform;
	}
	
	public void display(bool is3D){
		bool isAlreadyInstantiated = false;
		StructGameObjRenderer structGORenderer = null;
		m_gameObject = refObjMgr.getObject(m_pathObj,
						   		           out isAlreadyInstantiated,
						   		           out structGORenderer);
		
		ActiveIfNeeded activeIfNeeded = structGORenderer._activeIfNeeded;		
		m_gameObject.name = m_pathObj;
		Transform objTransform = m_gameObject.transform;
		// Parenting comes before localPosition so the position is relative to the section.
		objTransform.parent = transformParent; // For all objects
		objTransform.localPosition = m_position;
		
		objTransform.eulerAngles = m_rotation;
		objTransform.localScale = m_scale;

		/// ? must be before setPosition & setAnimation
		/// to avoid bug during activeIfNeeded._update() 
		/// which call killTime 1st
		if(activeIfNeeded.enabled == false){
			activeIfNeeded.enabled = true; 
		}else{
			activeIfNeeded.reset();
		}

		AnimationObj animObj = null;
		// Only objects that were already instantiated can carry a cached AnimationObj. A new one
		// gets the component added and cached below.
		if(isAlreadyInstantiated)
			animObj = structGORenderer._animObj;

		if(m_isAnim){
			if(animObj == null){
				animObj = m_gameObject.AddComponent<AnimationObj>();
				structGORenderer._animObj = animObj;
			}else{
				animObj.enabled	= true;
			}
			animObj.reset();
			int nbFrame = AnimationInfo.Instance.getNbFrameForObj(m_pathObj);
			animObj.setPositionBaseAndAnim(m_position,m_animation,nbFrame);
		}else if(animObj != null && animObj.enabled){
			animObj.enabled	= false;
		}
		
		// This runs last so it overrides the rotation set above.
		if(m_gameObject.layer == 8){
			// Si l'objet est en layer 8 ne pas utiliser la variable met.rota et lui configurer une rotation differente.
			// Car on utilise met.rota pour tourner en bas ou en haut il faut sauvegarder la rotation dans la couche 8 soit "Porte_Haut"
			objTransform.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f); 
		}
	}
}
