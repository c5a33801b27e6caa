/*
 * Wraps PlayerPrefs so each property reads and writes its key directly, with no value cached in
 * the object. Strings default to empty, numbers to 0 and flags to false, except gender, which
 * defaults to male. Flags are stored as the ints 1 and 0. Setting Username also refreshes the
 * InfoSlot whenever one exists.
 */
using UnityEngine;

/// <summary>
/// The player's saved information. Every value is kept in PlayerPrefs.
/// </summary>
public class Information {
	#region Singleton
	private static Information _instance;
	public static Information Instance {
		get {
			// Made on first access; the object holds no data of its own, so one instance serves
			// every caller.
			if (_instance == null) { _instance = new Information(); }
			return _instance;
		}
	}
	#endregion
	#region Strings
	public string Username {
		get { return PlayerPrefs.GetString("Username", string.Empty); }
		set {
			PlayerPrefs.SetString("Username", value);
			// Saved first, then shown; with no live InfoSlot only the saved value changes.
			if (InfoSlot.Instance != null) { InfoSlot.Instance.SetUsername(value); }
		}
	}
	public string UnityUsername {
		get { return PlayerPrefs.GetString("UnityUsername", string.Empty); }
		set { PlayerPrefs.SetString("UnityUsername", value); }
	}
	public string Email {
		get { return PlayerPrefs.GetString("Email", string.Empty); }
		set { PlayerPrefs.SetString("Email", value); }
	}
	public string LastEmail {
		get { return PlayerPrefs.GetString("LastEmail", string.Empty); }
		set { PlayerPrefs.SetString("LastEmail", value); }
	}
	public string Password {
		get { return PlayerPrefs.GetString("Password", string.Empty); }
		set { PlayerPrefs.SetString("Password", value); }
	}
	#endregion
	#region Numbers
	public int Money {
		get { return PlayerPrefs.GetInt("Money", 0); }
		set { PlayerPrefs.SetInt("Money", value); }
	}
	public int NicknameIndex {
		get { return PlayerPrefs.GetInt("NicknameIndex", 0); }
		set { PlayerPrefs.SetInt("NicknameIndex", value); }
	}
	#endregion
	#region Flags
	public bool EmailConfirmed {
		get { return GetBool("EmailConfirmed"); }
		set { SetBool("EmailConfirmed", value); }
	}
	public bool UserInfoSynced {
		get { return GetBool("UserInfoSynced"); }
		set { SetBool("UserInfoSynced", value); }
	}
	public bool IsAvatarEdited {
		get { return GetBool("IsAvatarEdited"); }
		set { SetBool("IsAvatarEdited", value); }
	}
	public bool IsUsernameEdited {
		get { return GetBool("IsUsernameEdited"); }
		set { SetBool("IsUsernameEdited", value); }
	}
	public bool IsRated {
		get { return GetBool("IsRated"); }
		set { SetBool("IsRated", value); }
	}
	public bool IsAdsRemoved {
		get { return GetBool("IsAdsRemoved"); }
		set { SetBool("IsAdsRemoved", value); }
	}
	/// <summary>
	/// Only exactly 1 reads as true; a missing key or any other int reads as false.
	/// </summary>
	private bool GetBool(string key) { return PlayerPrefs.GetInt(key, 0) == 1; }
	private void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
	#endregion
	#region Gender and Avatar
	/// <summary>
	/// True is male, the default.
	/// </summary>
	public bool GetGender() { return PlayerPrefs.GetInt("Gender", 1) == 1; }
	/// <summary>
	/// Written as 1 or 0 through SetBool, matching GetGender's test for 1. GetGender's default of 1
	/// makes a missing key read as male.
	/// </summary>
	public void SetGender(bool isMale) { SetBool("Gender", isMale); }

	/// <summary>
	/// index follows FacePart order; a part never saved reads as selection 0.
	/// </summary>
	public int GetAvatarPart(int index) { return PlayerPrefs.GetInt("AvatarPart" + index, 0); }
	public void SetAvatarPart(int index, int selectedIndex) { PlayerPrefs.SetInt("AvatarPart" + index, selectedIndex); }
	#endregion
	#region Properties
	/// <summary>
	/// True once part 0, the hair, has been saved at least once; the other parts are not checked.
	/// </summary>
	public bool HasFace { get { return PlayerPrefs.HasKey("AvatarPart0"); } }
	public bool HasUsername { get { return !string.IsNullOrEmpty(Username); } }
	public bool HasEmail { get { return !string.IsNullOrEmpty(Email); } }
	public bool EmailIsPasswordProtected { get { return !string.IsNullOrEmpty(Password); } }
	/// <summary>
	/// The word that messages put in place of '*' to address the player.
	/// </summary>
	public string BroSisText { get { return GetGender() ? "داداش" : "آبجی"; } }
	#endregion
}
