/// <summary>
/// OK is 0. The failures follow the order of EmailTextBoxWindow.errors.
/// </summary>
public enum EmailValidationState {
	OK = 0,
	Nothing,
	StartsWithIllegalCharacter,
	IllegalCharacter,
	NoAtSign,
	NoDotAfterAtSign,
}
