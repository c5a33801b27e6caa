using UnityEngine;

/// <summary>
/// The store's items, kept across scene loads. Item states are saved, so a bought bike stays
/// bought.
/// </summary>
public class StoreDB : MonoBehaviour {
	#region Singleton
	private static StoreDB _instance;
	public static StoreDB Instance {
		get { return _instance; }
	}
	private void Awake() {
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad(gameObject);
			for (int i = 0; i < bikes.Length; i++) {
				bikes[i].state = (StoreSlotState)PlayerPrefs.GetInt(_StateKey(StoreSections.Bike, i), (int)bikes[i].state);
			}
		}
	}
	#endregion
	public StoreBike[] bikes;

	public int SelectedBikeIndex {
		get { return System.Array.FindIndex(bikes, bike => bike.state == StoreSlotState.Selected); }
	}

	public void SetItemState(StoreSections section, int index, StoreSlotState state) {
		bikes[index].state = state;
		PlayerPrefs.SetInt(_StateKey(section, index), (int)state);
	}
	private string _StateKey(StoreSections section, int index) {
		return section + "State" + index;
	}
}
