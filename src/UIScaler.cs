using UnityEngine;

/// <summary>
/// Lays its RectTransform out above the ad frame while ads show, and over the whole screen once
/// they are removed.
/// </summary>
public class UIScaler : MonoBehaviour {
	public RectTransform myRectTransform;
	public float adsFrameHeight;

	private void Start () {
		Refresh();
	}

	public void Refresh() {
		float bottom = Information.Instance.IsAdsRemoved ? 0 : adsFrameHeight;
		myRectTransform.anchoredPosition = new Vector2(myRectTransform.anchoredPosition.x, bottom / 2);
	}
}
