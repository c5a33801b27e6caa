using UnityEngine;

public class CameraInfo : MonoBehaviour {
	public Camera myCamera;

	/// <summary>
	/// What the orthographic camera sees now, in world space.
	/// </summary>
	public Rect CameraBounds {
		get {
			float height = myCamera.orthographicSize * 2;
			float width = height * myCamera.aspect;
			Vector3 center = myCamera.transform.position;
			return new Rect(center.x - width / 2, center.y - height / 2, width, height);
		}
	}
}
