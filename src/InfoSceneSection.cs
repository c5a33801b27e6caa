/// <summary>
/// Sections of the info scene; 0 is Default, so an unset value means Default.
/// </summary>
public enum InfoSceneSection {
	Default = 0,
	Avatar,
	Username,
	Email,
}
