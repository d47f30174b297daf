/*
 * Asset pairing dialogue lines with per-line wait times in seconds; the two lists are read
 * together by index.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DialogueCall", menuName = "LandaNex/DialogueCall")]
public class DialogueCall : ScriptableObject
{
    public List<string> lines;
    public List<float> times;
}
