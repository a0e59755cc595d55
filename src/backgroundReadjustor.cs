/*
 * Each frame moves this UI rect vertically by half of (0.75 × width − height); 1280×720 gives (960
 * − 720) / 2 = 120, and 1024×768 gives 0.
 */
using UnityEngine;

public class backgroundReadjustor : MonoBehaviour {
	public Vector2 targetRes;
	Vector2 currentRes;
	RectTransform rt;

	bool once = true;

	void Awake(){
		rt = GetComponent<RectTransform> ();
	}
	// Update is called once per frame
	void Update () {
		currentRes = new Vector2 (Screen.width, Screen.height);

		float difference = (currentRes.x * 0.75f) - currentRes.y;
		difference /= 2;
		rt.localPosition = new Vector3 (rt.localPosition.x, difference, rt.localPosition.z);
	}
}
