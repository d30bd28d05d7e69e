/*
 * Caches text instances by idText in a static dictionary. The first request creates the instance
 * on the given UIText, using the position, scale, depth and color. Later requests only replace the
 * text and unhide it.
 */
using UnityEngine;
using System.Collections.Generic;


public class UITextMgr{
	
	private static readonly UITextMgr instance = new UITextMgr();

	public UITextMgr(){
	}
	
	private static Dictionary<string,UITextInstance> _lstText = new Dictionary<string, UITextInstance>();
	
	public UITextInstance getText(UIText uiText,string idText,string text,float initPosX, float initPosY,int depth, Color color, float scale){
		UITextInstance uiTextIns =null;
		// For an id that is already cached, uiText, position, depth, color and scale are ignored.
		if(_lstText.TryGetValue(idText,out uiTextIns)){
			uiTextIns.text = text;
			uiTextIns.hidden = false;
			return uiTextIns;
		}
		
		uiTextIns = uiText.addTextInstance(text,initPosX,initPosY,scale, depth,color);
		uiTextIns.hidden = false;
		_lstText.Add(idText,uiTextIns);
		
		
		return uiTextIns;
	}
	
	/// <summary>
	/// Hides every cached text instance but removes none of them.
	/// </summary>
	public void hideAllButton(){
		foreach(UITextInstance uiText in  _lstText.Values){
			uiText.hidden = true;
		}
	}
	
	public static UITextMgr Instance{
		get{
			return instance;
		}
	}
}
