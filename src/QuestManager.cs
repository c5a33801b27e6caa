using UnityEngine;

public class QuestManager : MonoBehaviour {
	#region Singleton
	private static QuestManager _instance;
	public static QuestManager Instance {
		get { return _instance; }
	}
	private void Awake() {
		if (_instance == null) { _instance = this; }
	}
	#endregion

	/// <summary>
	/// Counts the store purchases toward the quests.
	/// </summary>
	public void BoughtSomethingFromStore() {
		PlayerPrefs.SetInt("StorePurchases", PlayerPrefs.GetInt("StorePurchases", 0) + 1);
	}
}
