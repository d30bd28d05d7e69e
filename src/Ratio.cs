/*
 * A singleton built once at class initialization that compares the current screen size with a base
 * resolution, which is smaller on iPhone and Android. It keeps the per-axis scale factors, the
 * smaller and larger of the two, and an offset for the axis that scales more. The getters only
 * return these stored values, so a later change in screen size is not reflected.
 */
using UnityEngine;

public class Ratio{
	
	private static readonly Ratio instance = new Ratio();
	private Vector2 sizeScreenBase;
	private Vector2 sizeScreenCurrent;
	
	private float coeffMin;
	private float coeffMinBG;
	private Vector2 coeff;
	
	private float _coeffX;
	private float _coeffY;
	
	private Vector2 decale;
	
	private Ratio(){
		if(Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android){
			//960x640
			sizeScreenBase = new Vector2(960,640);
		}else{
			sizeScreenBase = new Vector2(1920,1280);
			//taille de base : 1920x1280 (+ petit ratio possible)
		}
		sizeScreenCurrent = new Vector2(Screen.width,Screen.height);
		
		float coeffX = sizeScreenCurrent.x/sizeScreenBase.x;
		float coeffY = sizeScreenCurrent.y/sizeScreenBase.y;
		_coeffX = coeffX;
		_coeffY = coeffY;
		coeffMinBG = coeffX;
		coeffMin = coeffY;
		// coeffMin gets the smaller factor and coeffMinBG the larger. For example, 1920x1080 on
		// desktop gives X = 1.0 and Y = 0.84375, so coeffMin is 0.84375 and coeffMinBG is 1.0.
		if(coeffX<coeffY){
			coeffMin = coeffX;
			coeffMinBG = coeffY;
		}
		if(coeffX==coeffY){
			decale=Vector2.zero;
		}else{
			float decaleX = 0;
			float decaleY = 0;
			
			// The offset is half the difference between the factors, times the base size on the
			// axis with the larger factor. In that example it is 0.15625 / 2 * 1920 = 150 on X and
			// 0 on Y.
			if(coeffX > coeffY){
				float diffCoeff = coeffX-coeffY;
				diffCoeff = diffCoeff/2;
				decaleX = diffCoeff*sizeScreenBase.x;
			}else{
				float diffCoeff = coeffY-coeffX;
				diffCoeff = diffCoeff/2;
				decaleY = diffCoeff*sizeScreenBase.y;
			}
			decale = new Vector2(decaleX,decaleY);
		}
	}
	
	public Vector2 getDecale (){
		return decale;
	}
	
	public float getCoeff (){
		return coeffMin;
	}
	
	public float getCoeffX (){
		return _coeffX;
	}
	
	public float getCoeffY (){
		return _coeffY;
	}
	
	public float getCoeffBG (){
		return coeffMinBG;
	}
	
	public static Ratio Instance{
		get{
			return instance;
		}
	}
}
