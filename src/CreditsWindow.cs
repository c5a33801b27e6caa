/*
 * Scrolls a credits panel upward at speed units per second, jumps back to startY once it reaches
 * endY, and pauses while a drag is in progress. Activate resets the position before showing the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsWindow : MonoBehaviour {
	public GameObject myGameObject;
	public RectTransform contentTransform;
	public ScrollRect scroll;
	public float startY;
	public float endY;
	public float speed;
	bool isDragging = false;

	// Use this for initialization
	void Start () {
	}

	public void Activate()
	{
		contentTransform.anchoredPosition = new Vector2(0, startY);
		myGameObject.SetActive (true);
	}

	public void CloseButton_Click()
	{
		Deactivate ();
	}

	public void Deactivate()
	{
		myGameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		if (isDragging == true) {
			return;
		}

		Vector2 newPosition = new Vector2(0, speed * Time.deltaTime);
		contentTransform.anchoredPosition += newPosition;

		// Checked after moving, so the content can pass endY by up to one frame's step before the
		// reset.
		if (contentTransform.anchoredPosition.y >= endY) {
			contentTransform.anchoredPosition = new Vector2(0, startY);
		}
	}

	public void DragStarted()
	{
		isDragging = true;
	}

	public void DragEnded()
	{
		isDragging = false;
	}
}
