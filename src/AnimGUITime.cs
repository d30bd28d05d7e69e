/*
 * Animates one GUI texture through a sequence of keyframes, easing its scale and opacity linearly
 * from each StructAnimGUI entry to the next over that entry's duration. Two keyframe lists drive
 * two layers that share the texture, and each layer is centred horizontally with its vertical
 * centre at 15% of screen height. Callers add keyframes and then call Display on every GUI pass.
 * At the start of each keyframe, Display loads that keyframe's values and per-second rates; after
 * that it advances them by Time.deltaTime. Past the last keyframe, Display draws nothing until
 * reset is called.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class AnimGUITime
{
	private List<StructAnimGUI> m_lstAnim;
    private List<StructAnimGUI> m_lstAnim2;

	private Texture _textureImg;

	/// <summary>
	/// Seconds elapsed in the current keyframe. Zero means the keyframe's values must be loaded,
	/// and -1 means the sequence has finished.
	/// </summary>
	private float currentTime;

	/// <summary>
	/// Index of the current keyframe, shared by both lists, so the second list needs an entry for
	/// each index the first list reaches.
	/// </summary>
	private int currentId;

    private Rect _rectImg;

	private Rect _rectDisplay;
    private Rect _rectDisplay2;

    float incrScalePerSecond;

    float incrAlphaPerSecond;

    float currentScale;
    float currentMaxTime;
    float currentAlpha;

    float incrScalePerSecond2;

    float incrAlphaPerSecond2;

    float currentScale2;
    float currentAlpha2;

	public AnimGUITime(Texture textureImg, Rect rectImg)
	{
		m_lstAnim = new List<StructAnimGUI>(4);
        m_lstAnim2 = new List<StructAnimGUI>(4);
		_textureImg = textureImg;
		_rectImg = rectImg;
		_rectDisplay = _rectImg;
	}

	public void addStructAnim(StructAnimGUI struc)
	{
		m_lstAnim.Add(struc);
	}

    public void addStructAnim2(StructAnimGUI struc)
    {
        m_lstAnim2.Add(struc);
    }

    public void Display()
    {
        // Set to -1 once the last keyframe has run out, so the sequence stays hidden until reset.
        if (currentTime < 0)
            return;
        if (currentTime == 0)
        {
            currentMaxTime = m_lstAnim[currentId].getTimeDuring();

            currentScale = m_lstAnim[currentId].getScale();
            currentAlpha = m_lstAnim[currentId].getOpacity();

            // Example: a 100x50 image at scale 2 on an 800x600 screen gives a 200x100 rect at x =
            // 400-100 = 300 and y = 90-50 = 40.
            float deltaX = _rectImg.width * currentScale ;
            float deltaY = _rectImg.height * currentScale;
            _rectDisplay = new Rect(Screen.width * 0.5f - deltaX * 0.5f, Screen.height * 0.15f - deltaY * 0.5f, deltaX, deltaY);

            // Example: scale 1 now, scale 2 next, duration 2 s gives a rate of 0.5 per second. On
            // the last keyframe the rates are not recomputed and keep their previous values.
            if (m_lstAnim.Count > currentId + 1)
            {
                incrScalePerSecond = (m_lstAnim[currentId + 1].getScale() - currentScale) / m_lstAnim[currentId].getTimeDuring();
                incrAlphaPerSecond = (m_lstAnim[currentId + 1].getOpacity() - currentAlpha) / m_lstAnim[currentId].getTimeDuring();
            }
            // A null entry in the second list skips the second layer for this keyframe, both when
            // loading and when drawing.
            if (m_lstAnim2[currentId] != null)
            {
                currentScale2 = m_lstAnim2[currentId].getScale();
                currentAlpha2 = m_lstAnim2[currentId].getOpacity();

                deltaX = _rectImg.width * currentScale2;
                deltaY = _rectImg.height * currentScale2;
                _rectDisplay2 = new Rect(Screen.width * 0.5f - deltaX * 0.5f, Screen.height * 0.15f - deltaY * 0.5f, deltaX, deltaY);

                if (m_lstAnim2.Count > currentId + 1)
                {
                    incrScalePerSecond2 = (m_lstAnim2[currentId + 1].getScale() - currentScale2) / m_lstAnim2[currentId].getTimeDuring();
                    incrAlphaPerSecond2 = (m_lstAnim2[currentId + 1].getOpacity() - currentAlpha2) / m_lstAnim2[currentId].getTimeDuring();
                }
            }
        }
		// Affichage GUI avec valeur d'alpha
		
		// MAJ

        Color origGUICol = GUI.color;

        // Only the alpha is replaced, and the original GUI colour is restored afterwards so later
        // GUI drawing is unaffected.
        GUI.color = new Color(origGUICol.r, origGUICol.g, origGUICol.b, currentAlpha);
        GUI.DrawTexture(_rectDisplay,_textureImg);

        GUI.color = origGUICol;

        if (m_lstAnim2[currentId] != null)
        {
            origGUICol = GUI.color;
            GUI.color = new Color(origGUICol.r, origGUICol.g, origGUICol.b, currentAlpha2);
            GUI.DrawTexture(_rectDisplay2, _textureImg);
            GUI.color = origGUICol;
            currentScale2 += incrScalePerSecond2 * Time.deltaTime;
            currentAlpha2 += incrAlphaPerSecond2 * Time.deltaTime;

            float deltaX = _rectImg.width * currentScale2;
            float deltaY = _rectImg.height * currentScale2;
            _rectDisplay2 = new Rect(Screen.width * 0.5f - deltaX * 0.5f, Screen.height * 0.15f - deltaY * 0.5f, deltaX, deltaY);

        }

        currentScale += incrScalePerSecond * Time.deltaTime;
        currentAlpha += incrAlphaPerSecond * Time.deltaTime;

        float d_deltaX = _rectImg.width * currentScale;
        float d_deltaY = _rectImg.height * currentScale;
        _rectDisplay = new Rect(Screen.width * 0.5f - d_deltaX * 0.5f, Screen.height * 0.15f - d_deltaY * 0.5f, d_deltaX, d_deltaY);

        currentTime += Time.deltaTime;
        // Going back to zero makes the next call load the following keyframe. Reaching the list
        // count ends the sequence.
        if (currentTime > currentMaxTime)
        {
            currentTime = 0;
            currentId++;
            if (currentId == m_lstAnim.Count)
            {
                currentTime = -1;
            }
        }
        
    }

    /// <summary>
    /// Scale and alpha are not cleared here, because the first Display call at time zero reloads
    /// them from keyframe 0.
    /// </summary>
    public void reset()
    {
        _rectDisplay = _rectImg;
        currentTime = 0;
        currentId = 0;
    }
}
