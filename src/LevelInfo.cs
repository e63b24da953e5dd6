/*
 * Serializable inspector record for one level: its name, kind, description, icon and button
 * object.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfo
{
    public string name;
    public type levelType;
    public string description;
    
    public Sprite levelIcon;
    public GameObject levelButton;

    public enum type {SURVIVAL, DESTINATION, DEFEND, ERADICATE}
}
