/*
 * Linear falloff helpers for 2D explosions: strength is 1 at the centre and 0 at or beyond the
 * radius.
 */
using UnityEngine;


public class ExplosionForce2D
{
	public static float GetExplosionRatio(Vector3 actorPosition, Vector3 expPosition, float expRadius)
	{
		Vector3 diff = actorPosition - expPosition;
		float distRatio = 1.0f - diff.magnitude / expRadius;
		if(distRatio <= 0)
		{
			distRatio = 0;
		}
		return distRatio;
	}

	public static void AddExplosionForce(Rigidbody2D body , float expForce , Vector3 expPosition , float expRadius ) {
		if(body) {
			Vector3 dir = ( body.transform.position - expPosition );
			float calc = 1 - ( dir.magnitude / expRadius );
			if ( calc <= 0 ) {
				calc = 0;
			}
			// Pushes away from the centre with the default force mode, scaled by the same falloff;
			// a null body is skipped.
			body.AddForce( dir.normalized * expForce * calc );
		}
	}
}
