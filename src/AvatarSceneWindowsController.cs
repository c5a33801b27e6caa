/*
 * Switches the profile screen between a main page and three sections: the avatar editor, the
 * gender selection section shown for the Username page, and the email login window. Setting
 * CurrentPage activates one of these and deactivates the rest. Another scene can set the static
 * requestedPage to choose the page opened on the next Start, which then resets it to Default.
 * Closing or finishing a section returns to Default, saving the avatar first when leaving the
 * editor, and exiting from Default loads the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarSceneWindowsController : MonoBehaviour {

	/// <summary>
	/// Static, so it keeps its value across scene loads until Start reads and resets it.
	/// </summary>
	public static InfoSceneSection requestedPage;

	public GameObject mainPageGameObject;
	public SelectGenderSection selectGender;
	public AvatarSceneController editAvatarSection;
	public Text registerEmailText;
	public string registerEmailString;
	public string changeEmailString;

	private InfoSceneSection currentPage;
	public InfoSceneSection CurrentPage {
		get {
			return currentPage;
		}

		set {
			currentPage = value;

			switch (currentPage) {
			case InfoSceneSection.Default:
				UI.Instance.registerLoginWindow.Deactivate ();
				selectGender.Deactivate ();
				editAvatarSection.Deactivate ();

				RefreshAvatarImage ();
				mainPageGameObject.SetActive (true);

				break;
			case InfoSceneSection.Avatar:
				UI.Instance.registerLoginWindow.Deactivate ();
				editAvatarSection.Activate ();
				selectGender.Deactivate ();
				mainPageGameObject.SetActive (false);
				// The edited flags are set when a section is entered, even if the user leaves
				// without changing anything.
				Information.Instance.IsAvatarEdited = true;

				break;
			case InfoSceneSection.Username:
				UI.Instance.registerLoginWindow.Deactivate ();
				editAvatarSection.Deactivate ();
				selectGender.Activate ();
				mainPageGameObject.SetActive (false);
				Information.Instance.IsUsernameEdited = true;

				break;
			case InfoSceneSection.Email:
				UI.Instance.registerLoginWindow.Activate ();
				editAvatarSection.Deactivate ();
				selectGender.Deactivate ();
				mainPageGameObject.SetActive (false);

				break;
			}
		}
	}

	public Image faceSprite;
	private void RefreshAvatarImage() {
		faceSprite.sprite = InfoSlot.Instance.AvatarSprite;
	}

	void Start () {
		// Without a GameController instance the game is loaded instead, and no setup below runs.
		if (GameController.Instance == null) {
			Scene.LoadGame();
			return;
		}

		InfoSlot.Instance.ShowNothing ();

		selectGender.OnDone += new GameController.generalDelegate (ExitButton_Click);
		selectGender.OnClose += new GameController.generalDelegate (ExitButton_Click);
		
		// Without a username, CurrentPage is never assigned and stays Default, and requestedPage
		// is not consumed. The selection section opens with a freshly randomized avatar.
		if (!Information.Instance.HasUsername) {
			mainPageGameObject.SetActive (false);
			UI.Instance.registerLoginWindow.Deactivate ();
			editAvatarSection.Deactivate ();
			editAvatarSection.RandomFaceButton_Click ();
			selectGender.Activate ();
			
		} else {
			CurrentPage = requestedPage;
			requestedPage = InfoSceneSection.Default;
		}

		// registerEmailString is shown unless a confirmed, password-protected email exists, which
		// gets changeEmailString.
		if (!Information.Instance.HasEmail || !Information.Instance.EmailConfirmed)
			registerEmailText.text = registerEmailString;
		else if (!Information.Instance.EmailIsPasswordProtected)
			registerEmailText.text = registerEmailString;
		else
			registerEmailText.text = changeEmailString;
	}

	void OnEnable() {
		// These handlers are added on enable and removed on disable. Removal with a new delegate
		// works because delegates with the same target and method compare equal.
		UI.Instance.registerLoginWindow.OnClose += new GameController.generalDelegate (ExitButton_Click);
		UI.Instance.registerLoginWindow.OnDone += new GameController.generalDelegate (ExitButton_Click);
	}

	void OnDisable() {
		UI.Instance.registerLoginWindow.OnClose -= new GameController.generalDelegate (ExitButton_Click);
		UI.Instance.registerLoginWindow.OnDone -= new GameController.generalDelegate (ExitButton_Click);
	}

	public void UsernameButton_Click() {
		CurrentPage = InfoSceneSection.Username;
	}

	public void EmailButton_Click() {
		CurrentPage = InfoSceneSection.Email;
	}

	public void AvatarButton_Click() {
		CurrentPage = InfoSceneSection.Avatar;
	}

	public void ExitButton_Click() {
		switch (currentPage) {
		case InfoSceneSection.Default:
			Scene.Load (Scenes.MainMenu);
			break;
		case InfoSceneSection.Avatar:
			editAvatarSection.SaveChanges ();
			// RefreshAvatarImage runs at once through the Default page and again a second later by
			// method name, so renaming the method breaks this Invoke.
			Invoke ("RefreshAvatarImage", 1f);
			CurrentPage = InfoSceneSection.Default;
			break;
		case InfoSceneSection.Username:
		case InfoSceneSection.Email:
			CurrentPage = InfoSceneSection.Default;
			break;
		}
	}
}
