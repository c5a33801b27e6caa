/*
 * Each frame shows whether a video ad is ready; the button plays one, and each show result is
 * appended to the log text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdPlaylTest : MonoBehaviour {

	public Text availableText;

	public Text logText;

	void Start () {
		InfoSlot.Instance.ShowNothing();
	}
	
	void Update () {
		availableText.text = VideoAds.Instance.IsAdAvailable() ? "Available" : "Not Available";
	}

	public void Button_Click() {
		VideoAds.Instance.ShowAd(_done);
	}

	private void _done(AdShowResult result) {
		logText.text += "--- " + result.ToString ();
	}
}
