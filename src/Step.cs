/*
 * Holds one story step's character, timing and text, and keeps the asset hidden from the
 * hierarchy.
 */
using UnityEngine;

[System.Serializable]
public class Step : ScriptableObject
{
    public StoryTeller.Character character;
    public HistoryManager.WhenHistory cuando;
    public string texto;

    public void OnEnable() {
        hideFlags = HideFlags.HideInHierarchy;
    }
}
