/*
 * Every 10 seconds, starting 10 seconds after Start, plays the beacon sound and this object's
 * Animation until the object is deactivated or destroyed.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class ObjBeepSound : MonoBehaviour {

	private Animation anim;

	void Start () 
	{
		anim = GetComponent<Animation>();
		StartCoroutine(RepeatingBeep(10));
	}
	
	IEnumerator RepeatingBeep (float delay)
	{
		while(true)
		{
			yield return new WaitForSeconds(delay);
			MasterAudio.PlaySoundAndForget("Violet_SFX_Beacon");
			anim.Play();
		}
	}
}
