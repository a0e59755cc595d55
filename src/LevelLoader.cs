/*
 * Rebuilds a level from the text asset that LevelMaker writes. Start can first copy the
 * inspector's level name into PlayerPrefs (editor only) and then calls LoadSceneObjectsFromFile.
 * That method reads "Levels/<name>" from Resources and deserializes a SceneInfo with
 * FullSerializer. It moves the existing boundary, Player and Ship to their saved transforms, then
 * instantiates each saved actor from prefabDictionary under a new parent object per saved group.
 */
using FullInspector;
using UnityEngine;


public class LevelLoader : BaseBehavior {

	public bool testInEditor;
	public string levelName;
	public PrefabDictionary prefabDictionary;

	private string result;
	
	public bool LoadSceneObjectsFromFile()
	{
		levelName = PlayerPrefs.GetString("LevelName");
		Debug.Log("Loading LevelName : " + levelName);

		// Resources.Load takes the path without the extension, which matches the ".txt" file
		// LevelMaker writes. If no asset has this name it returns null, and txt.text throws before
		// anything is moved.
		var txt = Resources.Load<TextAsset>("Levels/" + levelName);

		SceneInfo info = SerializationHelpers.DeserializeFromContent<SceneInfo, FullSerializerSerializer>(txt.text);

		// The boundary, Player and Ship must already be in the scene; they are moved, not created.
		// Player and Ship get only position and rotation.
		GameObject boundaryObject = GameObject.FindGameObjectWithTag("MainBoundary");
		boundaryObject.transform.position = info.boundaryTrans.position;
		boundaryObject.transform.localScale = info.boundaryTrans.scale;
		boundaryObject.GetComponent<BoxCollider2D>().offset = info.boundaryCenter;
		boundaryObject.GetComponent<BoxCollider2D>().size = info.boundarySize;


		GameObject playerInstance = GameObject.Find("Player");
		playerInstance.transform.position = info.playerInfo.trans.position;
		playerInstance.transform.rotation = info.playerInfo.trans.rotation;

		GameObject shipInstance = GameObject.Find("Ship");
		shipInstance.transform.position = info.shipInfo.trans.position;
		shipInstance.transform.rotation = info.shipInfo.trans.rotation;

		int containersCount = info.saveableActors.Count;

		for (int j = 0; j < containersCount; j ++)
		{
		
			// One new root object per saved group, named after the scene parent it was saved from;
			// it is created even if all of its actors are skipped.
			Transform newContainerTrans = new GameObject(info.saveableActors[j].sceneParentName).transform;

			for (int i = 0; i < info.saveableActors[j].actorContainer.Count; i ++)
			{

				Vector3 newPos = info.saveableActors[j].actorContainer[i].trans.position;
				Quaternion newRot = info.saveableActors[j].actorContainer[i].trans.rotation;
				Vector3 newScale = info.saveableActors[j].actorContainer[i].trans.scale;

				// A missing prefab is logged and skipped; the rest of the level still loads.
				if(!prefabDictionary.prefabDictionary.ContainsKey (info.saveableActors[j].actorContainer[i].prefabName))
				{
					Debug.LogWarning(info.saveableActors[j].actorContainer[i].prefabName + " is missing!");
					continue;
				}
				// The key is the child's object name as LevelMaker recorded it.
				GameObject newPrefab = this.prefabDictionary.prefabDictionary[info.saveableActors[j].actorContainer[i].prefabName];

				GameObject clonedObject = (GameObject)Instantiate(newPrefab, newPos, newRot);
				// Instantiate takes only a position and a rotation, so the saved scale is applied
				// afterwards.
				clonedObject.transform.localScale = newScale;

				// load rb properties saved
				Rigidbody2D rb = clonedObject.GetComponent<Rigidbody2D>();
				// Rigidbody values are applied only if the new instance has a Rigidbody2D. When
				// the saved object had none, ActorInfo holds its defaults.
				if(rb)
				{
					ActorInfo thisContainer = info.saveableActors[j].actorContainer[i];
					rb.mass = thisContainer.rb_Mass;
					rb.drag = thisContainer.rb_lindrag;
					rb.angularDrag = thisContainer.rb_angdrag;
					rb.gravityScale = thisContainer.rb_gravscale;
					rb.fixedAngle = thisContainer.rb_fang;
					rb.isKinematic = thisContainer.rb_isKine;
				}

				// load movement details if asteroid
				AsteroidMovement asm = clonedObject.GetComponent<AsteroidMovement>();
				if(asm)
				{
					ActorInfo thisContainer = info.saveableActors[j].actorContainer[i];
					asm.SpinControl = thisContainer.spinControl;
					asm.SpinRandomAmt = thisContainer.spinRdmAmt;
					asm.randomDirection = thisContainer.rdmDir;
					asm.DirControl = thisContainer.dirCtr;
					asm.MoveRight = thisContainer.moveRight;
					asm.MoveUp = thisContainer.moveUp;
				}

				// SetParent keeps world placement by default; the new group object sits at the
				// origin, so the saved pose is unchanged.
				clonedObject.transform.SetParent(newContainerTrans);
			}
		}
		// true is the only value returned; a failure throws instead.
		return true;

	}

	void Start () {

		// in the editor, use the level name set in the inspector
		if (Application.isEditor && this.testInEditor)
		{
			Debug.Log("setting player pref LevelName to : " + this.levelName);
			PlayerPrefs.SetString("LevelName", levelName);
		}

		levelName = PlayerPrefs.GetString("LevelName");
		LoadSceneObjectsFromFile();
	}
}
