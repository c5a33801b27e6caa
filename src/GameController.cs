using UnityEngine;

/// <summary>
/// Lives in the boot scene and is kept across scene loads. Its Start opens the main menu.
/// </summary>
public class GameController : MonoBehaviour {
	public delegate void generalDelegate();

	#region Singleton
	private static GameController _instance;
	public static GameController Instance {
		get { return _instance; }
	}
	private void Awake() {
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
	#endregion
	#region Unity Attributes
	public GameVersion CurrentVersion;
	/// <summary>
	/// Indexed by FreeCoinItemType: the page each item opens and the coins it gives.
	/// </summary>
	public string[] honorableUrls;
	public int[] honorableRewards;
	#endregion

	private void Start () {
		Scene.Load(Scenes.MainMenu);
	}

	public void DoHonorableThing(FreeCoinItemType item) {
		Application.OpenURL(honorableUrls[(int)item]);
		CoinsBoard.Instance.Add(honorableRewards[(int)item]);
	}
}
