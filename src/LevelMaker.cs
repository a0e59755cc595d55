/*
 * Editor-side counterpart to LevelLoader. SaveSceneObjectsToFile is exposed as an inspector
 * button. It stores the count of WinItem-tagged objects as the level's cache target in
 * levelDictionary and captures the boundary, Player and Ship transforms. It records every direct
 * child of each entry in sceneParents, with its Rigidbody2D and AsteroidMovement settings, then
 * serializes everything to Resources/Levels/<levelName>.txt.
 */
using System.Collections.Generic;
using FullInspector;
using UnityEngine;
using System.IO;
using UnityEngine.UI;


public class LevelMaker : BaseBehavior {

	public string levelName;
	public LevelInfoDictionary levelDictionary;
	public PrefabDictionary prefabDictionary;

	[HideInInspector]
	public Transform playerTransform;
	[HideInInspector]
	public Transform playerShipTransform;
	[HideInInspector]
	public BoxCollider2D boundary;

	/// <summary>
	/// Each entry becomes a saved group that LevelLoader recreates by name. Only direct children
	/// are saved, not deeper descendants.
	/// </summary>
	public List<Transform> sceneParents = new List<Transform>();


	[InspectorButton("SAVE")]
	public void SaveSceneObjectsToFile()
	{
		// save whichever level were in

		SceneInfo info = new SceneInfo();

		// find cache target in scene to put in level save

		int cacheTarget = GameObject.FindGameObjectsWithTag("WinItem").Length;
		// levelName must already be a key in the dictionary, or this indexer throws before the
		// file is written.
		levelDictionary.dictionary[levelName].cacheTarget = cacheTarget;
		levelDictionary.SaveState();

		// boundary info
		playerTransform = GameObject.Find("Player").transform;
		playerShipTransform = GameObject.Find("Ship").transform;
		boundary = GameObject.FindGameObjectWithTag("MainBoundary").GetComponent<BoxCollider2D>();

		info.boundaryTrans = new UnityTransformData(boundary.transform);
		info.boundaryCenter = boundary.offset;
		info.boundarySize = boundary.size;

		// Only the transforms of playerInfo and shipInfo are filled; the loader reads nothing else
		// from them.
		info.playerInfo.trans = new UnityTransformData(this.playerTransform);
		info.shipInfo.trans = new UnityTransformData(this.playerShipTransform);

		// storage of items transform in level save json
		List<ActorContainerInfo> containers = new List<ActorContainerInfo>();

		int containersCount = sceneParents.Count;

		for (int j = 0; j < containersCount; j ++)
		{
			int childCount = sceneParents[j].childCount;

			ActorContainerInfo newContainer = new ActorContainerInfo();
			newContainer.sceneParentName = sceneParents[j].name;

			for (int i = 0; i < childCount; i ++)
			{
				ActorInfo newActor = new ActorInfo();

				// save rb state here
				Rigidbody2D rb = sceneParents[j].GetChild(i).GetComponent<Rigidbody2D>();
				if(rb)
				{
					newActor.rb_Mass = rb.mass;
					newActor.rb_lindrag = rb.drag;
					newActor.rb_angdrag = rb.angularDrag;
					newActor.rb_gravscale = rb.gravityScale;
					newActor.rb_fang = rb.fixedAngle;
					newActor.rb_isKine = rb.isKinematic;
				}

				// save asteroid movement
				AsteroidMovement asm = sceneParents[j].GetChild(i).GetComponent<AsteroidMovement>();
				if(asm)
				{
					newActor.spinControl = asm.SpinControl;
					newActor.spinRdmAmt = asm.SpinRandomAmt;
					newActor.rdmDir = asm.randomDirection;
					newActor.dirCtr = asm.DirControl;
					newActor.moveRight = asm.MoveRight;
					newActor.moveUp = asm.MoveUp;
				}

				// The object's name becomes the prefab lookup key when the level loads, so a child
				// whose name is not a prefabDictionary key is skipped with a warning.
				newActor.prefabName = sceneParents[j].GetChild(i).name;
				newActor.trans = new UnityTransformData(sceneParents[j].GetChild(i).transform);
				newContainer.actorContainer.Add(newActor);
			}

			info.saveableActors.Add(newContainer);

		}


		string resultLVL = SerializationHelpers.SerializeToContent<SceneInfo, FullSerializerSerializer> (info);

		// Application.dataPath is the project's Assets folder in the editor; an existing file for
		// this level is overwritten.
		File.WriteAllText(Application.dataPath + "/Resources/Levels/" + levelName + ".txt", resultLVL);

		Debug.Log("Done saving");

	}
}
