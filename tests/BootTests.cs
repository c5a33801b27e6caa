/*
 * Boots the game with and without a saved player and checks the main menu badge and the coin
 * board. It also checks how avatar and username edit requests open the avatar page: directly
 * outside gameplay, and behind a question that pauses the game inside it.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests {
	[Fact]
	public void ANewPlayerBootsIntoTheMainMenuWithTheFirstTitleAndNoAvatarFile() {
		Play.Boot();
		Play.Frames();

		Assert.Equal(Scenes.MainMenu, Scene.CurrentScene);
		Assert.NotNull(Play.Find<CreditsWindow>());
		InfoSlot slot = InfoSlot.Instance;
		Assert.Equal("", slot.usernameText.text);
		// Nickname index 0 is shown as level 1, and the saved index 2 in the next test shows as 3.
		Assert.Equal("(1) تازه‌کار", slot.nicknameText.text);
		// Without a saved avatar file, the badge's test text names the missing path.
		Assert.Equal("Not exist in " + Play.DataPath + "/Avatar_Mixed.png", slot.testText.text);
		Assert.Equal("0", CoinsBoard.Instance.coinsText.text);
	}

	[Fact]
	public void ASavedPlayerSeesNameLevelCoinsAndTheAvatarFromItsFile() {
		var avatar = new Texture2D(3, 2);
		avatar.SetPixel(2, 1, Color.red);
		Play.Boot(() => {
			Information.Instance.Username = "Sara";
			Information.Instance.NicknameIndex = 2;
			Information.Instance.Money = 1234567;
			Directory.CreateDirectory(Play.DataPath);
			File.WriteAllBytes(Play.DataPath + "/Avatar_Mixed.png", avatar.EncodeToPNG());
		});
		Play.Frames();

		InfoSlot slot = InfoSlot.Instance;
		Assert.Equal("Sara", slot.usernameText.text);
		Assert.Equal("(3) حرفه‌ای", slot.nicknameText.text);
		// Coins are shown with thousands separators, so 1234567 reads 1,234,567.
		Assert.Equal("1,234,567", CoinsBoard.Instance.coinsText.text);
		Assert.Equal("file://" + Play.DataPath + "/Avatar_Mixed.png", slot.testText.text);
		// The badge loads the 3 by 2 PNG written in the boot callback, red pixel included.
		Assert.Equal(3, slot.avatarImage.sprite.texture.width);
		Assert.Equal(Color.red, slot.avatarImage.sprite.texture.GetPixel(2, 1));
		Assert.Same(slot.AvatarSprite, slot.avatarImage.sprite);
	}

	[Fact]
	public void EditRequestsOutsideGameplayOpenTheirPage() {
		Play.Boot(() => Information.Instance.Username = "Sara");
		InfoSlot.Instance.EditUsernameRequest();
		// Two frames pass before the avatar scene becomes current.
		Play.Frames(2);
		Assert.Equal(Scenes.Avatar, Scene.CurrentScene);
		Assert.Equal(InfoSceneSection.Username, Play.Find<AvatarSceneWindowsController>().CurrentPage);
		Assert.True(Information.Instance.IsUsernameEdited);

		InfoSlot.Instance.EditAvatarRequest();
		Play.Frames(2);
		Assert.Equal(InfoSceneSection.Avatar, Play.Find<AvatarSceneWindowsController>().CurrentPage);
	}

	[Fact]
	public void EditRequestsInGameplayPauseBehindAQuestion() {
		Play.Boot(() => Information.Instance.Username = "Sara");
		Play.Load("Gameplay");
		MessageBox box = UI.Instance.messageBox;
		Time.timeScale = 0.5f;

		InfoSlot.Instance.EditAvatarRequest();
		// The question pauses the game. No restores the earlier 0.5 and stays in gameplay, while
		// yes sets the scale to 1 and opens the username page.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(box.messages[(int)Messages.GoToAvatarConfirm].Replace("*", "داداش"), box.messageText.text);
		box.NoButton_Click();
		Assert.Equal(0.5f, Time.timeScale);
		Play.Frames();
		Assert.Equal(Scenes.Gameplay, Scene.CurrentScene);

		InfoSlot.Instance.EditUsernameRequest();
		box.YesButton_Click();
		Assert.Equal(1, Time.timeScale);
		Play.Frames(2);
		Assert.Equal(InfoSceneSection.Username, Play.Find<AvatarSceneWindowsController>().CurrentPage);
	}
}
