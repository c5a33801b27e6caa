/// <summary>
/// The order of AvatarFace.parts.
/// </summary>
public enum FacePart {
	Hair,
	Eyebrows,
	Eyes,
	Nose,
	Mouth,
	Beard,
	Ears,
}
