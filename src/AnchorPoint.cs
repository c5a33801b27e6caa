/// <summary>
/// The anchor of a mesh.
/// </summary>
public enum AnchorPoint {
	TopLeft,
	TopCenter,
	TopRight,
	MiddleLeft,
	MiddleCenter,
	MiddleRight,
	BottomLeft,
	BottomCenter,
	BottomRight,
}
