/// <summary>
/// A store slot's state; StoreDB saves it as its integer, 0 to 2.
/// </summary>
public enum StoreSlotState {
	Normal,
	Selected,
	Locked,
}
