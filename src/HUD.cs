/*
 * Singleton kept by the first instance to wake; IsActive is true only while active in the
 * hierarchy.
 */
using UnityEngine;

public class HUD : MonoBehaviour {
	#region Singleton
	private static HUD _instance;
	public static HUD Instance {
		get { return _instance; }
	}
	private void Awake() {
		if (_instance == null) { _instance = this; }
	}
	#endregion
	public bool IsActive { get { return gameObject.activeInHierarchy; } }
}
