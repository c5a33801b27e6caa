/// <summary>
/// The order of MessageBox.messages.
/// </summary>
public enum Messages {
	ItemIsNotAvailableNow,
	BuyConfirm,
	LoginDone,
	EmailRegistered,
	EmailUpdated,
	DuplicateEmail,
	EmailRegisterationFailed,
	GoToAvatarConfirm,
	DiscardChanges,
}
