/*
 * Holds the CameraInfo through which the gameplay scene reads camera bounds.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	public CameraInfo cameraInfo;
}
