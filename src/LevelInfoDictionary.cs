/*
 * Serializable table that maps mission names to their display title, brief title and cache target
 * count.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelInfoStruct {

	public string title;
	public string titleBrief;
	public int cacheTarget;
}


public class LevelInfoDictionary : FullInspector.BaseScriptableObject {

	public Dictionary<string,LevelInfoStruct> dictionary = new Dictionary<string, LevelInfoStruct>();


}
