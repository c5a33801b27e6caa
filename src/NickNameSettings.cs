/*
 * A singleton holding the nickname list: the first instance to run Awake stays the Instance.
 */
using UnityEngine;

public class NickNameSettings : MonoBehaviour {
	#region Singleton
	private static NickNameSettings _instance;
	public static NickNameSettings Instance {
		get { return _instance; }
	}
	private void Awake() {
		if (_instance == null) { _instance = this; }
	}
	#endregion
	public NickName[] nicknames;
}
