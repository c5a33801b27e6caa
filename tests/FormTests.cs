/*
 * Drives the username and gender form through a booted game with a saved username, then checks
 * what OK, Close and the message box do to the saved Information, the InfoSlot badge and the
 * avatar scene's current page. OpenForm boots, asks InfoSlot to edit the username, waits two
 * frames and then finds the form. The first three tests depend on that setup. The last test builds
 * a TextBoxWindow by hand with only the fields it uses.
 */
using UnityEngine;
using Xunit;

public class FormTests {
	static SelectGenderSection OpenForm() {
		// The setup runs before the Game scene loads, so this username is the saved state the form
		// reads when it opens.
		Play.Boot(() => Information.Instance.Username = "Sara");
		InfoSlot.Instance.EditUsernameRequest();
		// Two frames give the edit request time to open the form before Find looks it up; Find
		// also returns components on inactive objects.
		Play.Frames(2);
		return Play.Find<SelectGenderSection>();
	}

	[Fact]
	public void OKSavesNameAndGenderShowsThemOnTheBadgeAndLeaves() {
		SelectGenderSection form = OpenForm();
		Assert.Equal("Sara", form.Username);
		form.persianInputField.text = "Reza 2";
		form.IsMale = false;
		form.OKButton_Click();

		Assert.Equal("Reza 2", Information.Instance.Username);
		// UnityUsername is compared with whatever the input field renders rather than a literal,
		// so the check holds however the field reshapes text.
		Assert.Equal(form.persianInputField.unityText, Information.Instance.UnityUsername);
		Assert.False(Information.Instance.GetGender());
		Assert.Equal("Reza 2", InfoSlot.Instance.usernameText.text);
		Assert.Equal(InfoSceneSection.Default, Play.Find<AvatarSceneWindowsController>().CurrentPage);
	}

	[Fact]
	public void EmptyAndOverlongNamesAreRefusedWithTheirMessage() {
		SelectGenderSection form = OpenForm();
		// The error text already holds a message when the form opens, before any click; the later
		// asserts show each refusal replaces it with its own message.
		Assert.Equal("داداش اسمت رو درست بنویس", form.errorText.text);
		form.persianInputField.text = "";
		form.IsMale = false;
		form.OKButton_Click();
		Assert.True(form.errorGameObject.activeSelf);
		Assert.Equal("داداش اسمت رو بنویس", form.errorText.text);

		// The name is 251 characters long, which is refused; the test shows only that this length
		// fails, not where the limit is.
		form.persianInputField.text = new string('a', 251);
		form.OKButton_Click();
		Assert.Equal("داداش اسمت خیلی بلنده", form.errorText.text);
		// Neither refusal saved anything: the name and the gender (true) keep their boot values,
		// and the form stays open.
		Assert.Equal("Sara", Information.Instance.Username);
		Assert.True(Information.Instance.GetGender());
		Assert.True(form.myGameObject.activeSelf);
	}

	[Fact]
	public void ClosingWithChangesAsksToDiscardThem() {
		SelectGenderSection form = OpenForm();
		AvatarSceneWindowsController page = Play.Find<AvatarSceneWindowsController>();
		// With no edits, closing asks nothing and returns the page to Default.
		form.CloseButton_Click();
		Assert.False(UI.Instance.messageBox.IsActive);
		Assert.Equal(InfoSceneSection.Default, page.CurrentPage);

		// Reopening through the page's username button reuses the same form object, so form still
		// refers to it.
		page.UsernameButton_Click();
		form.persianInputField.text = "Reza";
		form.CloseButton_Click();
		Assert.True(UI.Instance.messageBox.IsActive);
		// No keeps the form open with the edit intact; the Yes further down discards the edit and
		// closes the form.
		UI.Instance.messageBox.NoButton_Click();
		Assert.True(form.myGameObject.activeSelf);

		form.CloseButton_Click();
		UI.Instance.messageBox.YesButton_Click();
		Assert.False(form.myGameObject.activeSelf);
		Assert.Equal(InfoSceneSection.Default, page.CurrentPage);
	}

	[Fact]
	public void TheTextBoxWindowSavesTheUsername() {
		Play.Boot(() => Information.Instance.Username = "Sara");
		var window = new GameObject("TextBoxWindow").AddComponent<TextBoxWindow>();
		// No scene sets up this window, so its game object and input field are assigned by hand.
		window.myGameObject = window.gameObject;
		window.persianInputField = new GameObject("Field").AddComponent<PersianInputField>();
		bool done = false;
		window.OnDone += () => done = true;
		window.Activate();
		Assert.Equal("Sara", window.Username);

		window.Username = "Nima";
		window.OKButton_Click();
		Assert.True(done);
		Assert.Equal("Nima", Information.Instance.Username);
		// The Unity copy holds the characters in reverse order, as the literal shows.
		Assert.Equal("amiN", Information.Instance.UnityUsername);
		Assert.Equal("Nima", InfoSlot.Instance.usernameText.text);
	}
}
