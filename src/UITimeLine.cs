/*
 * Plays a fixed series of image fades and then loads nextLevelName. Each Node's duration is the
 * time of its curve's last key. Start runs as a coroutine: it activates each node's object through
 * the UIManager on this GameObject, drives the image alpha from the curve, and waits for that fade
 * to finish before the next.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Node
{
	public AnimationCurve animCurve;
	[HideInInspector]
	public float animDuration;
	public GameObject go;
	[HideInInspector]
	public Image img;
}


public class UITimeLine : MonoBehaviour {

	public List<Node> uiElements = new List<Node>();
	public string nextLevelName;
	private UIManager uiMgr;
	public GameObject loadingScreen;
	private GameObject ls;

	void Awake()
	{
		uiMgr = GetComponent<UIManager>();
		for(int i = 0, size = uiElements.Count; i < size; i++)
		{
			// The curve needs at least one key. With keys at 0 and 1.5, the fade lasts 1.5
			// seconds.
			uiElements[i].animDuration = uiElements[i].animCurve[uiElements[i].animCurve.length-1].time;
			uiElements[i].img = uiElements[i].go.GetComponent<Image>();
		}
	}

	IEnumerator Start () {
		int size = uiElements.Count;
		for(int i = 0; i < size; i++)
		{
			Debug.Log("Starting " + Time.time + " with duration : " + uiElements[i].animDuration);
			uiMgr.ActivatePanel(uiElements[i].go);
			yield return StartCoroutine(ExecuteAnimation(uiElements[i]));
			Debug.Log("Event finished at " + Time.time);
		}
		Application.LoadLevelAsync(nextLevelName);
	}

	IEnumerator ExecuteAnimation(Node obj)
	{
		float startTime = Time.time;
		float timer = startTime;
		// Elapsed time is timer - startTime, and the curve is sampled at that value. The last
		// frame may sample slightly past animDuration.
		while(timer < (startTime + obj.animDuration))
		{
			timer += Time.deltaTime;
			Color c = obj.img.color;
			c.a = obj.animCurve.Evaluate(timer-startTime);
			obj.img.color = c;
			yield return new WaitForEndOfFrame();
		}
		yield return null;
	}
}
