using UnityEngine;

namespace EZ_Core {
	// Prevents destroying game objects on a new scene.
	
	public class DontDestroyOnLoad : MonoBehaviour {
		/// <summary>
		/// Keeps this object alive across scene loads, so a scene that already holds one ends up
		/// with two.
		/// </summary>
		void Awake () {
			DontDestroyOnLoad(gameObject);
		}
	}
}
