/*
 * Singleton set by the first instance's Awake; OpenRateWindow opens rateUrl, the address the boot
 * scene assigns, through Application.OpenURL.
 */
using UnityEngine;

public class GeneralSettings : MonoBehaviour {
	#region Singleton
	private static GeneralSettings _instance;
	public static GeneralSettings Instance {
		get { return _instance; }
	}
	private void Awake() {
		if (_instance == null) { _instance = this; }
	}
	#endregion
	public string rateUrl;

	public void OpenRateWindow() {
		Application.OpenURL(rateUrl);
	}
}
