/*
 * Serializable table that maps string keys to GameObject prefabs.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PrefabDictionary : FullInspector.BaseScriptableObject
{
    public Dictionary<string, GameObject> prefabDictionary = new Dictionary<string, GameObject>();

}
