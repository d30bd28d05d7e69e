/*
 * Loads fonts with Resources.Load, caches them by path in a static dictionary, and picks a size of
 * 48, 36, 24 or 12 from a PC flag and the Ratio coefficient. PC gets larger sizes at lower
 * thresholds than mobile. The BACK and FRONT sets follow the same rules.
 */
using UnityEngine;
using System.Collections.Generic;

public class FontUtil {
	/// <summary>
	/// The cache lives for the whole process and is keyed by the exact resource path string.
	/// </summary>
	private static Dictionary<string,Font> lstFont = new Dictionary<string, Font>();
	
	public FontUtil()
	{
	}
	
	public static Font getFontAbsolu(string pathFont)
	{
		Font font = null;
		if(lstFont.TryGetValue(pathFont,out font))
		{
			return font;
		}
		font = Resources.Load(pathFont) as Font;
		// A failed load stores null here, and later calls with the same path return that cached
		// null without loading again.
		lstFont.Add(pathFont, font);
		return font;
	}
	
	
	public static Font getFontPCMobile(bool isPc, string pathPC, string pathMobile)
	{
		bool forceMobile = false;
		if(isPc || forceMobile)
		{
			return getFontAbsolu(pathPC);
		}
		return getFontAbsolu(pathMobile);
	}
	
	
	public static Font getFontBack(bool isPc, Ratio m_ratio)
	{
		bool forceMobile = false;
		if(isPc || forceMobile)
		{
			// The tests are strict: on PC a coefficient of 0.8 gives 48, while exactly 0.7 falls
			// through to 36.
			if(m_ratio.getCoeff() > 0.7f)
			{
				return getFontAbsolu("Font/SMR_Font_BACK_48");
			}
			else if(m_ratio.getCoeff() > 0.5f)
			{
				return getFontAbsolu("Font/SMR_Font_BACK_36");
			}
			return getFontAbsolu("Font/SMR_Font_BACK_24");
		}
		// Mobile thresholds: above 0.85 gives 36 and above 0.65 gives 24, so a coefficient of 0.8
		// gives 24 here.
		if(m_ratio.getCoeff() > 0.85f)
		{
			return getFontAbsolu("Font/SMR_Font_BACK_36");
		}
		else if(m_ratio.getCoeff() > 0.65f)
		{
			return getFontAbsolu("Font/SMR_Font_BACK_24");
		}
		return getFontAbsolu("Font/SMR_Font_BACK_12");
	}
	
	
	public static Font getFontFront(bool isPc, Ratio m_ratio)
	{
		bool forceMobile = false;
		if(isPc || forceMobile)
		{
			if(m_ratio.getCoeff() > 0.7f)
			{
				return getFontAbsolu("Font/SMR_Font_FRONT_48");
			}
			else if(m_ratio.getCoeff() > 0.5f)
			{
				return getFontAbsolu("Font/SMR_Font_FRONT_36");
			}
			return getFontAbsolu("Font/SMR_Font_FRONT_24");
		}
		if(m_ratio.getCoeff() > 0.85f)
		{
			return getFontAbsolu("Font/SMR_Font_FRONT_36");
		}
		else if(m_ratio.getCoeff() > 0.65f)
		{
			return getFontAbsolu("Font/SMR_Font_FRONT_24");
		}
		return getFontAbsolu("Font/SMR_Font_FRONT_12");
	}
}
