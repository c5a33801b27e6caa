using UnityEngine;

public class BackgroundElement : MonoBehaviour {
	public Transform myTransform;
	/// <summary>
	/// The street's surface in the element's own space.
	/// </summary>
	public Rect streetSurface;

	/// <summary>
	/// The world x of the surface's right end.
	/// </summary>
	public float LastX { get { return myTransform.position.x + streetSurface.xMax; } }
}
