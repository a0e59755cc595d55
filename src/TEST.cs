/*
 * Copies every object in list_ into the prefab dictionary under its name; objects sharing a name
 * overwrite each other, so the last one stays.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

using UnityEngine.SceneManagement;
using FullInspector;
using DarkTonic.MasterAudio;

public class TEST : MonoBehaviour {

	public PrefabDictionary pd;
	public List<GameObject> list_ = new List<GameObject>();

	public void TESTas(){
		foreach (GameObject obj in list_) {
			string key = obj.name;
			pd.prefabDictionary [key] = obj;
			Debug.Log (key + " added");
		}
		Debug.Log ("Done saving all to dictionary.");
	}
}
