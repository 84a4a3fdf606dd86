/*
 * Spins the object about its z axis at 3 degrees per second.
 */
using UnityEngine;

public class RotateBlankBackground : MonoBehaviour {

	void Update () {
        transform.Rotate(Vector3.forward * 3f * Time.deltaTime);
	}
}
