/*
 * Drives the email window on the avatar page against the leaderboard server: registering, changing
 * a confirmed email, rejecting each bad input before any server call, and logging in. Each test
 * makes new random addresses so its accounts don't collide with ones made before.
 */
using System;
using UnityEngine;
using Xunit;

public class EmailTests {
	static string NewEmail(string domain) { return "u" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@" + domain; }

	static EmailTextBoxWindow OpenEmailPage() {
		Play.Boot();
		// The username is set after boot but before the avatar scene loads, so the page opens
		// instead of the gender form.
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

	/// <summary>
	/// Reads done right after the call, so a login counts only if LoginUser calls back before it
	/// returns.
	/// </summary>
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
		// With the first address confirmed, registering a second one changes it on the server. The
		// account keeps the first password, pw1, and the old address can no longer log in.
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
		// The same address in upper case counts as unchanged. No message shows, LastEmail and the
		// stored password stay as they were, and the window closes.
		Register(window, second.ToUpper(), "pw3");
		Assert.Equal(first, Information.Instance.LastEmail);
		Assert.Equal("pw2", Information.Instance.Password);
		Assert.False(UI.Instance.messageBox.IsActive);
		Assert.False(window.myGameObject.activeSelf);
	}

	[Fact]
	public void EachBadEmailOrPasswordShowsItsErrorAndCallsNoServer() {
		EmailTextBoxWindow window = OpenEmailPage();
		string[] emails = { "", "1a@b.cd", "a b@c.d", "ab.cd", "a.b@cd", "a@b@c.d" };
		// Each bad address maps to its error index: empty gives 0, a leading digit 1, a space or a
		// second @ 2, no @ 3, and no dot after the @ 4.
		int[] errors = { 0, 1, 2, 3, 4, 2 };
		for (int i = 0; i < emails.Length; i++) {
			Register(window, emails[i], "pw");
			Assert.Equal(window.errors[errors[i]].Replace("*", "داداش"), window.errorTextReg.text);
		}
		Register(window, "a@b.cd", "");
		Assert.Equal("رمز رو بنویس داداش", window.errorTextReg.text);
		window.emailFieldReg.text = "a@b.cd";
		window.passwordFieldReg.text = "pw";
		window.repeatPasswordFieldReg.text = "pw2";
		window.RegisterButton_Click();
		Assert.Equal("رمزها یکی نیستن داداش", window.errorTextReg.text);
		// No failed attempt stores an email.
		Assert.False(Information.Instance.HasEmail);
	}

	[Fact]
	public void RegisteringAskTheServerAndReportsSuccessDuplicatesAndFailures() {
		EmailTextBoxWindow window = OpenEmailPage();
		MessageBox box = UI.Instance.messageBox;
		string taken = NewEmail("b.cd");
		Leaderboard.Instance.RegisterUser(taken, "x", () => { }, e => { });

		Register(window, taken, "pw");
		Assert.Equal(box.messages[(int)Messages.DuplicateEmail].Replace("*", "داداش"), box.messageText.text);
		Assert.False(Information.Instance.EmailConfirmed);
		// A duplicate keeps the address locally but leaves it unconfirmed.
		Assert.Equal(taken, Information.Instance.Email);
		Assert.False(UI.Instance.lockOverlay.activeSelf);

		string mine = NewEmail("b.cd");
		Register(window, mine, "pw");
		Assert.Equal(box.messages[(int)Messages.EmailRegistered].Replace("*", "داداش"), box.messageText.text);
		Assert.True(Information.Instance.EmailConfirmed);
		Assert.True(CanLogin(mine, "pw"));

		Information.Instance.Email = NewEmail("gone.cd");
		// With the stored address swapped for one the server never saw, the next registration is
		// expected to fail and leave the email unconfirmed.
		Register(window, NewEmail("b.cd"), "pw");
		Assert.Equal(box.messages[(int)Messages.EmailRegisterationFailed].Replace("*", "داداش"), box.messageText.text);
		Assert.False(Information.Instance.EmailConfirmed);
	}

	[Fact]
	public void ALoginOpensTheAvatarPageAndAFailedOneShowsTheError() {
		EmailTextBoxWindow window = OpenEmailPage();
		string email = NewEmail("b.cd");
		Leaderboard.Instance.RegisterUser(email, "pw", () => { }, e => { });
		window.LoginPanelButton_Click();
		Assert.True(window.loginPanel.activeSelf);
		window.emailFieldLog.text = email;
		window.passwordFieldLog.text = "";
		window.LoginButton_Click();
		Assert.Equal("رمز رو بنویس داداش", window.errorTextLog.text);

		window.passwordFieldLog.text = "wrong";
		window.LoginButton_Click();
		Assert.Equal("ایمیل یا رمز اشتباهه داداش", window.errorTextLog.text);
		// A wrong password leaves the email unconfirmed and the lock overlay off.
		Assert.False(Information.Instance.EmailConfirmed);
		Assert.False(UI.Instance.lockOverlay.activeSelf);

		window.passwordFieldLog.text = "pw";
		window.LoginButton_Click();
		Assert.True(Information.Instance.EmailConfirmed);
		Assert.Equal("خوش اومدی Sara", UI.Instance.messageBox.messageText.text);
		UI.Instance.messageBox.OKButton_Click();
		// Once the welcome message, which names the player, is dismissed, the avatar page is shown
		// two frames later.
		Play.Frames(2);
		Assert.Equal(InfoSceneSection.Avatar, Play.Find<AvatarSceneWindowsController>().CurrentPage);
	}
}
