/*
 * Holds a fixed scale, opacity and duration. They are set once in the constructor and then only
 * read through the getters; nothing here animates.
 */
using UnityEngine;

public class StructAnimGUI
{
    private float _scale;
    private float _opacity;
    private float _timeDuring;

    public StructAnimGUI(float scale, float opacity, float timeDuring)
    {
        _scale = scale;
        _opacity = opacity;
        _timeDuring = timeDuring;
    }

    public float getScale()
    {
        return _scale;
    }

    public float getOpacity()
    {
        return _opacity;
    }

    public float getTimeDuring()
    {
        return _timeDuring;
    }
}
