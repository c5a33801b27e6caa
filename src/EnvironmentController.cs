/*
 * Holds the gameplay CameraManager, reached from GameplayControllerBase.environment.
 */
using UnityEngine;

public class EnvironmentController : MonoBehaviour {
	public CameraManager cameraManager;
}
