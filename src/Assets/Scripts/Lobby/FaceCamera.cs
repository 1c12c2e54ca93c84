/*
 * Turns this object each frame to look at the main camera, and skips frames where there is none.
 */
using UnityEngine;

public class FaceCamera : MonoBehaviour {
	void Update() {
		if (Camera.main != null) {
			transform.LookAt(Camera.main.transform);
		}
	}
}
