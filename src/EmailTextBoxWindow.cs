/*
 * Collects an email and password to register or log in, checks them locally, then calls the
 * leaderboard service and reports the outcome in the message box. Before each request the email,
 * password and an unconfirmed flag are written to the stored information and the UI is locked.
 * Every callback unlocks it, and success sets the email confirmed and raises OnDone. Whether
 * registering sends a new registration, an email update or nothing depends on the stored email and
 * its confirmed state. The chooser, register and login panels are toggled so one shows at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmailTextBoxWindow : MonoBehaviour{

	public GameObject myGameObject;

	public GameObject switchPanel;
	public GameObject registerPanel;
	public GameObject loginPanel;
	public InputField emailFieldReg;
	public InputField passwordFieldReg;
	public InputField repeatPasswordFieldReg;
	public InputField emailFieldLog;
	public InputField passwordFieldLog;
	/// <summary>
	/// errors is indexed by the validation state's value minus one, so its order must follow the
	/// non-OK states of EmailValidationState.
	/// </summary>
	public string[] errors;
	public string loginFailedError;
	public string passwordsNotMatchError;
	public string emptyPasswordError;
	public Text errorTextReg;
	public Text errorTextLog;
	public string waitText;
	public string waitTextLogin;

	public event GameController.generalDelegate OnDone; 
	public event GameController.generalDelegate OnClose;

	public void RegisterButton_Click() {
		EmailValidationState validation = Validate (emailFieldReg.text);
		if (validation != EmailValidationState.OK) {
			// Each "*" in a message is replaced by BroSisText.
			errorTextReg.text = errors [(int)validation - 1].Replace ("*", Information.Instance.BroSisText);
			return;
		}

		if (!passwordFieldReg.text.Equals (repeatPasswordFieldReg.text)) {
			errorTextReg.text = passwordsNotMatchError.Replace ("*", Information.Instance.BroSisText);
			return;
		}

		if (string.IsNullOrEmpty (passwordFieldReg.text)) {
			errorTextReg.text = emptyPasswordError.Replace ("*", Information.Instance.BroSisText);
			return;
		}

		// With no stored email, or an unconfirmed one, the address is registered as new.
		if (!Information.Instance.HasEmail || !Information.Instance.EmailConfirmed) {
			Debug.Log ("register");
			Information.Instance.Email = emailFieldReg.text;
			Information.Instance.EmailConfirmed = false;
			Information.Instance.Password = passwordFieldReg.text;

			UI.Instance.LockEverything (waitText);
			Leaderboard.Instance.RegisterUser (
				emailFieldReg.text,
				passwordFieldReg.text,
				_RegisterEmailSuccessfullyDone,
				_UpdateEmailFailed
			);

		} else if (!Information.Instance.EmailConfirmed || (emailFieldReg.text.ToLower () != Information.Instance.Email.ToLower ())) {
			// Reached only with a confirmed email stored and a typed address that differs from it
			// ignoring case; LastEmail keeps the old address for the update request.
			Debug.Log ("update email");
			Information.Instance.LastEmail = Information.Instance.Email;
			Information.Instance.Email = emailFieldReg.text;
			Information.Instance.EmailConfirmed = false;
			Information.Instance.Password = passwordFieldReg.text;

			UI.Instance.LockEverything (waitText);
			Leaderboard.Instance.UpdateUserEmail (
				Information.Instance.LastEmail, 
				Information.Instance.Email, 
				_UpdateEmailSuccessfullyDone,
				_UpdateEmailFailed
			);

		} else {
			// The same confirmed address was typed again, so nothing is sent and the window only
			// raises OnClose.
			if (OnClose != null) 
				OnClose ();
		}


	}

	public void LoginButton_Click() {
		EmailValidationState validation = Validate (emailFieldLog.text);
		if (validation != EmailValidationState.OK) {
			errorTextLog.text = errors [(int)validation - 1].Replace ("*", Information.Instance.BroSisText);
			return;
		}
		
		if (string.IsNullOrEmpty (passwordFieldLog.text)) {
			errorTextLog.text = emptyPasswordError.Replace ("*", Information.Instance.BroSisText);
			return;
		}

		// The request is skipped, raising OnClose instead, only when no email is stored but the
		// confirmed flag is set.
		if (Information.Instance.HasEmail || !Information.Instance.EmailConfirmed) {
			Information.Instance.Email = emailFieldLog.text;
			Information.Instance.EmailConfirmed = false;
			Information.Instance.Password = passwordFieldLog.text;

			UI.Instance.LockEverything (waitTextLogin);
			Leaderboard.Instance.LoginUser (
				emailFieldLog.text, 
				passwordFieldLog.text, 
				_LoginSuccessfullyDone,
				_LoginFailed
			);
			
		} else {
			if (OnClose != null) 
				OnClose ();
		}
	}

	private void _LoginSuccessfullyDone() {
		UI.Instance.UnlockEverything ();
		// The message shows the username, and its action loads the avatar scene with the Avatar
		// page requested.
		UI.Instance.messageBox.ShowMessage (
			Messages.LoginDone, 
			GoToAvatarSceneAfterLogin,
			new string[] {
				Information.Instance.Username
			}
		);

		Information.Instance.EmailConfirmed = true;
		if (OnDone != null) 
			OnDone ();
	}

	private void _LoginFailed(string err) {
		Debug.Log ("Login failed. err=" + err);
		UI.Instance.UnlockEverything ();
		errorTextLog.text = loginFailedError.Replace ("*", Information.Instance.BroSisText);
	}

	private void GoToAvatarSceneAfterLogin() {
		AvatarSceneWindowsController.requestedPage = InfoSceneSection.Avatar;
		Scene.Load (Scenes.Avatar);
	}

	private void _RegisterEmailSuccessfullyDone() {
		UI.Instance.messageBox.ShowMessage(Messages.EmailRegistered, null, new string[0]);
		UI.Instance.UnlockEverything ();
		Information.Instance.EmailConfirmed = true;
		if (OnDone != null) 
			OnDone ();
	}

	private void _UpdateEmailSuccessfullyDone() {
		UI.Instance.messageBox.ShowMessage(Messages.EmailUpdated, null, new string[0]);
		UI.Instance.UnlockEverything ();
		Information.Instance.EmailConfirmed = true;
		if (OnDone != null) 
			OnDone ();
	}

	private void _UpdateEmailFailed(string error) {
		UI.Instance.UnlockEverything ();
		// An error text containing "aggregateexception'" in any letter case is reported as a
		// duplicate email; any other error as a general failure.
		if (error.ToLower ().IndexOf ("aggregateexception'") != -1)
			UI.Instance.messageBox.ShowMessage(Messages.DuplicateEmail, null, new string[0]);
		else
			UI.Instance.messageBox.ShowMessage(Messages.EmailRegisterationFailed, null, new string[0]);
	}

	private EmailValidationState Validate(string text) {
		bool atSign, dotAfterAt;
		atSign = dotAfterAt = false;

		if (string.IsNullOrEmpty (text))
			return EmailValidationState.Nothing;

		for (int i = 0; i < text.Length; i ++) {
			if (i == 0 && !char.IsLetter (text [0]))
				return EmailValidationState.StartsWithIllegalCharacter;

			bool isLetter = char.IsLetter (text [i]);
			bool isDigit = char.IsDigit (text [i]);
			bool isPunctuation = char.IsPunctuation (text [i]);
			if (!isLetter && 
			    !isDigit && 
			    !isPunctuation) {
				return EmailValidationState.IllegalCharacter;
			}

			if (text [i] == '@') {
				if (atSign)
					return EmailValidationState.IllegalCharacter;
				else
					atSign = true;
			}

			if (text [i] == '.') {
				if (atSign)
					dotAfterAt = true;
			}
		}

		if (atSign && dotAfterAt)
			return EmailValidationState.OK;

		if (!atSign)
			return EmailValidationState.NoAtSign;

		return EmailValidationState.NoDotAfterAtSign;
	}

	public void BackButton_Click() {
		switchPanel.SetActive (true);
		registerPanel.SetActive (false);
		loginPanel.SetActive (false);
	}

	public void RegisterPanelButton_Click() {
		switchPanel.SetActive (false);
		registerPanel.SetActive (true);
		loginPanel.SetActive (false);
	}

	public void LoginPanelButton_Click() {
		switchPanel.SetActive (false);
		registerPanel.SetActive (false);
		loginPanel.SetActive (true);
	}

	public void Activate() {
		// Both email fields start with the stored email, and every password field and error text
		// is cleared.
		emailFieldLog.text = emailFieldReg.text = Information.Instance.Email;
		passwordFieldLog.text = passwordFieldReg.text = repeatPasswordFieldReg.text = string.Empty;
		errorTextReg.text = errorTextLog.text = string.Empty;

		switchPanel.SetActive (true);
		registerPanel.SetActive (false);
		loginPanel.SetActive (false);

		myGameObject.SetActive (true);
	}

	public void Deactivate() {
		myGameObject.SetActive (false);
	}

	public void CloseButton_Click() {
		// Only this button hides the window itself; the success callbacks leave that to the OnDone
		// handler.
		Deactivate ();
		if (OnClose != null)
			OnClose ();
	}
}
