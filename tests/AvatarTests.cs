using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AvatarTests {
	[Fact]
	public void SaveFaceWritesTheBackColourTheFaceAndTheVisibleParts() {
		Play.Boot();
		Information.Instance.Username = "Sara";
		AvatarSceneWindowsController.requestedPage = InfoSceneSection.Avatar;
		Play.Load("Avatar");
		AvatarSceneController editor = Play.Find<AvatarSceneController>();
		editor.maleAvatarFace.parts[0].SelectedIndex = 1;

		editor.SaveFace();

		Texture2D png = new WWW("file://" + Play.DataPath + "/Avatar_Mixed.png").texture;
		Assert.Equal(500, png.width);
		Assert.Equal(500, png.height);
		Assert.Equal(editor.backColor.g, png.GetPixel(5, 5).g, 2);
		Image hair = editor.maleAvatarFace.parts[0].images[1];
		Assert.Equal(hair.sprite.texture.GetPixel(0, 0).r, png.GetPixel(250, 430).r, 2);
		Assert.Equal(editor.maleAvatarFace.faceSprite.sprite.texture.GetPixel(0, 0).r, png.GetPixel(120, 80).r, 2);
	}
}
