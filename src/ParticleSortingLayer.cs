/*
 * On Start, puts this particle system's renderer on the sorting layer named by layer, with order
 * layerNo.
 */
using UnityEngine;

public class ParticleSortingLayer : MonoBehaviour {

	public string layer;
	public int layerNo;

	// Use this for initialization
	void Start () 
	{
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = layer;
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = layerNo;
	}

}
