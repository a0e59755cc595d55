/*
 * Serializable data classes that map achievement names to small icons and hold the colours for
 * locked and cleared achievements.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AchievementStruct{

	public Sprite icon_small;

}


public class AchievementDictionary : FullInspector.BaseScriptableObject {


	public Dictionary<string,AchievementStruct> achievementDictionary = new Dictionary<string, AchievementStruct>();


	public Color32 lockColor;
	public Color32 clearColor;

}
