using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Shows its Image only while dependantOn is active in the hierarchy, checked every frame.
/// </summary>
public class MissionConnection : MonoBehaviour {

	public GameObject dependantOn;
	private Image img;
	// Use this for initialization
	void Awake () {
		img = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		img.enabled = dependantOn.activeInHierarchy;
	}
}
