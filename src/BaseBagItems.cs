/*
 * Inspector-set data for one bag item: two timing values, active and matched flags, a name, a grab
 * key and a glow image.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class BaseBagItems : MonoBehaviour
{
    public float baseOnTime;
    public float baseChangeTime;
    
    public bool isActive;
    public bool matched;
    public string object_name1;
    public KeyCode grabCode;
    public Image glowImage;
}
