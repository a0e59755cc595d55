/*
 * Attaches one public integer, index, to a game object.
 */
using UnityEngine;

public class Index : MonoBehaviour {
    public int index;

}
