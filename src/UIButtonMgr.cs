/*
 * Caches buttons and state sprites by path in static dictionaries, so each path is created only
 * once and then reused. Every request sets the element's hidden state. isUsed tells the caller
 * whether the element came from the cache.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIButtonMgr{
	
	private static readonly UIButtonMgr instance = new UIButtonMgr();

	public UIButtonMgr(){
	}
	
	/// <summary>
	/// Being static, these caches are shared by every UIButtonMgr, including ones built with the
	/// public constructor.
	/// </summary>
	private static Dictionary<string,UIButton> _lstBt= new Dictionary<string, UIButton>();
	private static Dictionary<string,UIStateSprite> _lstSprite= new Dictionary<string, UIStateSprite>();
	
	public UIStateSprite getStateSprite(string path,int initPosX, int initPosY,bool hide, out bool isUsed){
		UIStateSprite btn=null;
		// A cached sprite keeps the position it was created with, because initPosX and initPosY
		// are used only on first creation.
		if(_lstSprite.TryGetValue(path,out btn)){
			btn.hidden = hide;
			isUsed = true;
			return btn;
		}
		isUsed = false;
		btn = UIStateSprite.create(new string[]{path},initPosX,initPosY);
		_lstSprite.Add(path,btn);
		btn.hidden = hide;
		return btn;
	}
	
	public UIButton getButton(string path,int initPosX, int initPosY,bool hide, out bool isUsed){
		UIButton btn=null;
		if(_lstBt.TryGetValue(path,out btn)){
			btn.hidden = hide;
			isUsed = true;
			return btn;
		}
		isUsed = false;
		btn = UIButton.create(path,path,initPosX,initPosY);
		_lstBt.Add(path,btn);
		btn.hidden = hide;
		return btn;
	}
	
	/// <summary>
	/// Hides every cached button and sprite but leaves them in the caches, so the next request with
	/// the same path reuses them.
	/// </summary>
	public void hideAllButton(){
		foreach(UIButton btn in  _lstBt.Values){
			btn.hidden = true;
		}
		
		foreach(UIStateSprite btn in  _lstSprite.Values){
			btn.hidden = true;
		}
	}
	
	public static UIButtonMgr Instance{
		get{
			return instance;
		}
	}
}
