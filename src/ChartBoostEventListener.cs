/*
 * Declares an empty MonoBehaviour with no fields or handlers, so attaching it adds no behaviour.
 */
using UnityEngine;

public class ChartBoostEventListener : MonoBehaviour
{
}
