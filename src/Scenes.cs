/// <summary>
/// Members are named as the scenes, Game being the boot scene.
/// </summary>
public enum Scenes {
	MainMenu,
	Avatar,
	Bike,
	Gameplay,
	Matches,
	Game,
}
