/*
 * Marker settings: the accepted fill range as fractions of the bar, plus the bar length.
 */
using UnityEngine;

public class ReadBookMarker : MonoBehaviour
{
    [Range(0f, 1f)] public float minAcceptedValue;
    public float markerLength = 5;
    [Range(0f, 1f)] public float maxAcceptedValue = 1;
}
