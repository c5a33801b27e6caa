using UnityEngine.SceneManagement;

public static class Scene {
	/// <summary>
	/// The scene that SceneManager has loaded; a scene outside Scenes reads as the first member.
	/// </summary>
	public static Scenes CurrentScene {
		get {
			Scenes scene;
			System.Enum.TryParse(SceneManager.GetActiveScene().name, out scene);
			return scene;
		}
	}

	public static void Load(Scenes scene) {
		SceneManager.LoadScene(scene.ToString());
	}

	/// <summary>
	/// Loads the boot scene, which holds GameController.
	/// </summary>
	public static void LoadGame() {
		Load(Scenes.Game);
	}
}
