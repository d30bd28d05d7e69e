/*
 * Global flag that ScriptCamera reads to choose its 3D or 2D camera pose.
 */
using UnityEngine;

public class StateCurrentZone{

    public static bool currentZoneIs3D = true;
}
