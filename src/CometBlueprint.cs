/*
 * In Awake, after the base class's Awake, picks a random sprite from sprites and a random
 * Projectile speed between the min and max ranges.
 */
using FullInspector;
using fiComponent = FullInspector.BaseBehavior;
using UnityEngine;

public class CometBlueprint : fiComponent
{
	public Sprite[] sprites;
	[Range(0,100)]
	public float randomMinSpeedRange;

	[Range(0,100)]
	public float randomMaxSpeedRange;

	void Awake()
	{
		base.Awake();
		GetComponent<SpriteRenderer>().sprite = sprites[UnityEngine.Random.Range(0,sprites.Length)];
		GetComponent<Projectile>().speed = UnityEngine.Random.Range(randomMinSpeedRange, randomMaxSpeedRange);
	}
}
