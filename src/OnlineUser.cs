/// <summary>
/// Another player as the leaderboard shows them.
/// </summary>
public class OnlineUser {
	/// <summary>
	/// The selected index of each face part, in FacePart order.
	/// </summary>
	public int[] facePartIndices;

	public int GetSelectedFacePartIndex(FacePart part) {
		return facePartIndices[(int)part];
	}
}
