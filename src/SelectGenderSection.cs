/*
 * Two profile editors. SelectGenderSection edits the username and gender, checks the name, writes
 * both to Information and raises OnDone; closing asks first if anything was touched. TextBoxWindow
 * is a name-only editor without checks. Both copy text and unityText between the PersianInputField
 * and Information.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SelectGenderSection : MonoBehaviour {

	public GameObject myGameObject;
	public GameObject closeButtonGameObject;
	public Image maleSelected;
	public Image femaleSelected;
	public PersianInputField persianInputField;
	public GameObject errorGameObject;
	public Text errorText;
	public string[] errorMessages;

	public event GameController.generalDelegate OnDone;
	public event GameController.generalDelegate OnClose;

	private bool isMale;
	private bool isChanged;


	public string Username {
		get { return persianInputField.text; } 
		set { persianInputField.text = value; }
	}

	public bool IsMale {
		get { return isMale; }
		set {
			isMale = value;
			// Any set, even to the same value, counts as a change. Activate therefore clears
			// isChanged after setting the gender.
			isChanged = true;
			maleSelected.enabled = isMale;
			femaleSelected.enabled = !isMale;
		}
	}

	private void Start () {
		IsMale = Information.Instance.GetGender();
		// The "*" placeholder is replaced with BroSisText.
		errorText.text = errorText.text.Replace("*", Information.Instance.BroSisText);
	}

	public void Activate() {
		Username = Information.Instance.Username;
		persianInputField.unityText = Information.Instance.UnityUsername;
		IsMale = Information.Instance.GetGender();
		isChanged = false;
		errorGameObject.SetActive(false);
		myGameObject.SetActive(true);
	}

	public void Username_Changed() {
		isChanged = true;
	}

	public void Deactivate() {
		myGameObject.SetActive(false);
	}

	public void OKButton_Click() {
		// An empty name shows the first message and a name over 250 characters shows the second.
		// In both cases nothing is saved and OnDone is not raised.
		if (string.IsNullOrEmpty(persianInputField.text)) {
			errorText.text = errorMessages[0].Replace("*", Information.Instance.BroSisText);
			errorGameObject.SetActive(true);
			return;
		}
		if (persianInputField.text.Length > 250) {
			errorText.text = errorMessages[1].Replace("*", Information.Instance.BroSisText);
			errorGameObject.SetActive(true);
			return;
		}
		Information.Instance.SetGender(IsMale);
		Information.Instance.Username = persianInputField.text;
		Information.Instance.UnityUsername = persianInputField.unityText;
		if (OnDone != null) {
			OnDone();
		}
	}

	public void CloseButton_Click() {
		if (isChanged) {
			// Unsaved edits ask before discarding; answering no keeps the window open.
			UI.Instance.messageBox.Ask(Messages.DiscardChanges, _Close, null);
		}
		else {
			_Close();
		}
	}
	private void _Close() {
		Deactivate();
		if (OnClose != null) { OnClose(); }
	}
}

public class TextBoxWindow : MonoBehaviour {
	public GameObject myGameObject;
	public PersianInputField persianInputField;

	public event GameController.generalDelegate OnDone;

	public string Username {
		get { return persianInputField.text; }
		set { persianInputField.text = value; }
	}

	/// <summary>
	/// Saves whatever was typed without checks and does not close itself; OnDone subscribers decide
	/// what happens next.
	/// </summary>
	public void OKButton_Click() {
		Information.Instance.Username = persianInputField.text;
		Information.Instance.UnityUsername = persianInputField.unityText;
		if (OnDone != null) { OnDone(); }
	}

	public void Activate() {
		Username = Information.Instance.Username;
		persianInputField.unityText = Information.Instance.UnityUsername;
		myGameObject.SetActive(true);
	}

	public void Deactivate() {
		myGameObject.SetActive(false);
	}
}
