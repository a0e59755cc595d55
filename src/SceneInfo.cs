/*
 * Serializable model of a saved level. SceneInfo holds the boundary transform and collider box,
 * Player and Ship entries, and actors grouped by scene parent. LevelMaker fills it and LevelLoader
 * reads it back through FullSerializer.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UnityTransformData
{
	public Vector3 position;
	public Vector3 scale;
	public Quaternion rotation;

	/// <summary>
	/// Position and rotation are world-space, but scale is local; the loader applies it as
	/// localScale.
	/// </summary>
	public UnityTransformData(Transform trans)
	{
		position = trans.position;
		scale = trans.localScale;
		rotation = trans.rotation;
	}
}

[System.Serializable]
public class ActorInfo
{
	public string prefabName;
	public UnityTransformData trans;

	// rigidbody state
	public float rb_Mass;
	public float rb_lindrag;
	public float rb_angdrag;
	public float rb_gravscale;
	public bool rb_fang;
	public bool rb_isKine;

	// asteroid movement
	public bool spinControl;
	public float spinRdmAmt;
	public float rdmDir;
	public bool dirCtr;
	public float moveRight;
	public float moveUp;
}

[System.Serializable]
public class ActorContainerInfo
{
	public string sceneParentName;
	public List<ActorInfo> actorContainer = new List<ActorInfo>();
}

[System.Serializable]
public class SceneInfo
{
	public UnityTransformData boundaryTrans;
	public Vector2 boundaryCenter;
	public Vector2 boundarySize;
	/// <summary>
	/// Created up front so that LevelMaker can assign .trans without a null check.
	/// </summary>
	public ActorInfo playerInfo = new ActorInfo();
	public ActorInfo shipInfo = new ActorInfo();
	public List<ActorContainerInfo> saveableActors = new List<ActorContainerInfo>();
}
