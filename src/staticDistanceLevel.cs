/*
 * Global static float shared across scenes, starting at 0.
 */
using UnityEngine;

public class staticDistanceLevel {

    public static float _distanceLevel=0;
}
