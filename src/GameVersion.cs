/// <summary>
/// Game mode kept in GameController.CurrentVersion; the boot scene sets Normal.
/// </summary>
public enum GameVersion {
	Normal,
	Race,
}
