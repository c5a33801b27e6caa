using System;
using UnityEngine;
using Xunit;

public class EmailTests {
	static string NewEmail(string domain) { return "u" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@" + domain; }

	static EmailTextBoxWindow OpenEmailPage() {
		Play.Boot();
		Information.Instance.Username = "Sara";
		Play.Load("Avatar");
		Play.Find<AvatarSceneWindowsController>().EmailButton_Click();
		return UI.Instance.registerLoginWindow;
	}

	static void Register(EmailTextBoxWindow window, string email, string password) {
		window.RegisterPanelButton_Click();
		window.emailFieldReg.text = email;
		window.passwordFieldReg.text = window.repeatPasswordFieldReg.text = password;
		window.RegisterButton_Click();
	}

	static bool CanLogin(string email, string password) {
		bool done = false;
		Leaderboard.Instance.LoginUser(email, password, () => done = true, err => { });
		return done;
	}

	[Fact]
	public void AConfirmedEmailIsChangedOnTheServerAndAnUnchangedOneClosesTheWindow() {
		EmailTextBoxWindow window = OpenEmailPage();
		AvatarSceneWindowsController page = Play.Find<AvatarSceneWindowsController>();
		string first = NewEmail("b.cd"), second = NewEmail("y.zz");
		Register(window, first, "pw1");
		Assert.True(Information.Instance.EmailConfirmed);
		Assert.Equal(InfoSceneSection.Default, page.CurrentPage);

		page.EmailButton_Click();
		Register(window, second, "pw2");

		Assert.Equal(first, Information.Instance.LastEmail);
		Assert.Equal(second, Information.Instance.Email);
		Assert.True(Information.Instance.EmailConfirmed);
		Assert.Equal(UI.Instance.messageBox.messages[(int)Messages.EmailUpdated].Replace("*", Information.Instance.BroSisText), UI.Instance.messageBox.messageText.text);
		Assert.True(CanLogin(second, "pw1"));
		Assert.False(CanLogin(first, "pw1"));
		Assert.False(UI.Instance.lockOverlay.activeSelf);

		page.EmailButton_Click();
		UI.Instance.messageBox.Deactivate();
		Register(window, second.ToUpper(), "pw3");
		Assert.Equal(first, Information.Instance.LastEmail);
		Assert.Equal("pw2", Information.Instance.Password);
		Assert.False(UI.Instance.messageBox.IsActive);
		Assert.False(window.myGameObject.activeSelf);
	}
}
