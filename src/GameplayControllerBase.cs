/*
 * Gameplay singleton: the first instance to wake becomes Instance, and it exposes the scene's
 * EnvironmentController.
 */
using UnityEngine;

public class GameplayControllerBase : MonoBehaviour {
	#region Singleton
	private static GameplayControllerBase _instance;
	public static GameplayControllerBase Instance {
		get { return _instance; }
	}
	private void Awake() {
		if (_instance == null) { _instance = this; }
	}
	#endregion
	public EnvironmentController environment;
}
