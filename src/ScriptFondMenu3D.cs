/*
 * Handles the menu background. activateCamera and activate place the scene camera at one fixed
 * pose. activate also loads the leaves texture and sizes a full-width strip for it, which
 * displayGUILeaves then draws.
 */
using UnityEngine;

public class ScriptFondMenu3D
{
    private string prefixe = "HIGH";

    // GUI LEAVES
    static private Texture m_textureFeuille;
    Rect rectDisplayBackground;

    private static GameObject fond;

    private bool _display3D;

    public ScriptFondMenu3D(bool display3D = false)
    {
        _display3D = display3D;

        // The prefix is always "LOW" after construction, whatever the field's initial value.
        prefixe = "LOW";
    }

    public void activateCamera()
    {
        Camera camera = GameObject.Find("GameObjectTransformCamera/Main Camera").GetComponent<Camera>();
        camera.transform.position = new Vector3(3.77f, 2.39f, 0.0f);
        camera.transform.rotation = Quaternion.Euler(new Vector3(20.0f, 270.0f, 0.0f));
    }

    public void activate()
    {
        TextureMgr textureMgr = TextureMgr.Instance;

        m_textureFeuille = textureMgr.getTexture(prefixe + "/ImgGUI/Background_Leaves");
        // The strip spans the full screen width. Its height is the texture height times the ratio
        // coefficient, and it is anchored at the top-left.
        rectDisplayBackground = new Rect(0.0f, 0.0f, Screen.width, m_textureFeuille.height * Ratio.Instance.getCoeff());

        // Without 3D display, the camera is left where it is.
        if (!_display3D)
            return;

        Camera camera = GameObject.Find("GameObjectTransformCamera/Main Camera").GetComponent<Camera>();
        camera.transform.position = new Vector3(3.77f, 2.39f, 0.0f);
        camera.transform.rotation = Quaternion.Euler(new Vector3(20.0f, 270.0f, 0.0f));
    }

    public void displayGUILeaves()
    {
        // Display feuilles
        if (m_textureFeuille != null)
        {
            GUI.DrawTexture(rectDisplayBackground, m_textureFeuille);
        }
    }
}
