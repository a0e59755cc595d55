/*
 * Serializable struct that wraps a single list of GameObjects.
 */
using UnityEngine;
using System.Collections.Generic;
using FullInspector;
using System;

[Serializable]
public struct ListWrapper{
	public List<GameObject> nestedList;
}
