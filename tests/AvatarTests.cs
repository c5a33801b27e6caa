/*
 * Opens the avatar scene on a booted game and checks the face editor and its page controller: part
 * categories, stepping and randomising parts, switching gender, saving the face to a PNG, the
 * badge, the email label, escape and the idle animation. The helpers open the editor with a
 * username set, read back the saved PNG, and pin a part to a solid sprite so pixels in the saved
 * file can be checked.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AvatarTests {
	/// <summary>
	/// The username is set in the boot callback because a player without one gets the gender form
	/// instead, as the test near the end shows. The requested page is static and must be set before
	/// the scene loads.
	/// </summary>
	static AvatarSceneController OpenEditor() {
		Play.Boot(() => Information.Instance.Username = "Sara");
		AvatarSceneWindowsController.requestedPage = InfoSceneSection.Avatar;
		Play.Load("Avatar");
		Play.Frames();
		return Play.Find<AvatarSceneController>();
	}

	/// <summary>
	/// Reads the file that SaveFace writes under the data path, which is the same file the boot
	/// tests expect the badge to load.
	/// </summary>
	static Texture2D SavedPng() { return new WWW("file://" + Play.DataPath + "/Avatar_Mixed.png").texture; }

	/// <summary>
	/// Selects the part's first image and gives it a 20 by 20 sprite of one colour at the given
	/// anchored position, so the colour of only that square in the saved image is known.
	/// </summary>
	static void PlaceOver(FacePartController part, Vector2 position, Color color) {
		part.SelectedIndex = 0;
		Image image = part.SelectedImage;
		image.sprite = GameScenes.Blank("Test", color, 20, 20);
		image.rectTransform.anchoredPosition = position;
	}

	[Fact]
	public void APartCategoryNamesTheButtonsAndHighlightsItsSelection() {
		AvatarSceneController editor = OpenEditor();
		editor.FacePartButton_Click(2);

		Assert.Equal("چشم بعدی", editor.nextButtonText.text);
		Assert.Equal("چشم قبلی", editor.prevButtonText.text);
		Assert.Equal(new[] { false, false, true, false, false, false, false }, editor.selections.Select(s => s.enabled));
		Assert.Equal(editor.selectedColor, editor.maleCategoryTexts[2].color);
		Assert.Equal(editor.normalColor, editor.maleCategoryTexts[1].color);
	}

	[Fact]
	public void NextAndPrevWrapAndARemovablePartPassesThroughNone() {
		AvatarSceneController editor = OpenEditor();
		FacePartController hair = editor.maleAvatarFace.parts[0], mouth = editor.maleAvatarFace.parts[4];
		hair.SelectedIndex = 3;
		editor.FacePartButton_Click(0);
		// Hair cannot be removed. With index 3 as its last image, next wraps to 0 and prev wraps
		// back to 3, and exactly one image stays shown.
		editor.NextButton_Click();
		Assert.Equal(0, hair.SelectedIndex);
		editor.PrevButton_Click();
		Assert.Equal(3, hair.SelectedIndex);
		Assert.Equal(1, hair.images.Count(i => i.enabled));

		mouth.SelectedIndex = 3;
		editor.FacePartButton_Click(4);
		// The mouth can be removed, so next from its last index goes to -1. That hides every image
		// and gives a null selection, and prev from -1 returns to the last index.
		editor.NextButton_Click();
		Assert.Equal(-1, mouth.SelectedIndex);
		Assert.Null(mouth.SelectedImage);
		Assert.DoesNotContain(mouth.images, i => i.enabled);
		editor.PrevButton_Click();
		Assert.Equal(3, mouth.SelectedIndex);
	}

	[Fact]
	public void ARandomFaceChangesOnlyTheShownGenderWithinEachPartsRange() {
		AvatarSceneController editor = OpenEditor();
		int[] female = editor.femaleAvatarFace.parts.Select(p => p.SelectedIndex).ToArray();
		for (int n = 0; n < 30; n++) {
			editor.RandomFaceButton_Click();
			foreach (FacePartController part in editor.maleAvatarFace.parts) {
				Assert.InRange(part.SelectedIndex, part.canRemove ? -1 : 0, part.images.Length - 1);
				Assert.True(part.images.Count(i => i.enabled) <= 1);
			}
		}
		Assert.Equal(female, editor.femaleAvatarFace.parts.Select(p => p.SelectedIndex));
	}

	[Fact]
	public void SwitchingGenderShowsTheOtherFaceAndItsCategories() {
		AvatarSceneController editor = OpenEditor();
		editor.FacePartButton_Click(5);
		// Switching gender keeps the chosen category index, so category 5 stays highlighted on the
		// female texts and still names the buttons.
		editor.genderBox.IsMale = false;

		Assert.False(editor.maleAvatarFace.myGameObject.activeSelf);
		Assert.True(editor.femaleAvatarFace.myGameObject.activeSelf);
		Assert.False(editor.maleGameObjects[0].activeSelf);
		Assert.True(editor.femaleGameObjects[0].activeSelf);
		Assert.Equal(editor.selectedColor, editor.femaleCategoryTexts[5].color);
		Assert.Equal("روسری بعدی", editor.nextButtonText.text);
		Assert.Equal(0.75f, editor.genderBox.maleButtonTransform.localScale.x);
		Assert.Same(editor.genderBox.smallSelected, editor.genderBox.femaleImage.sprite);
	}

	[Fact]
	public void ExitOnTheAvatarPageSavesTheShownFaceAndRefreshesTheBadge() {
		AvatarSceneController editor = OpenEditor();
		editor.genderBox.IsMale = false;
		editor.femaleAvatarFace.parts[3].SelectedIndex = 2;
		editor.femaleAvatarFace.parts[5].SelectedIndex = -1;
		Information.Instance.UserInfoSynced = true;
		AvatarSceneWindowsController page = Play.Find<AvatarSceneWindowsController>();

		// Leaving the editor stores the shown gender and parts, -1 included, and marks the account
		// as not synced. It also returns to the default page, and the badge is checked only after
		// a 1.1 second wait.
		page.ExitButton_Click();

		Assert.False(Information.Instance.GetGender());
		Assert.Equal(2, Information.Instance.GetAvatarPart(3));
		Assert.Equal(-1, Information.Instance.GetAvatarPart(5));
		Assert.False(Information.Instance.UserInfoSynced);
		Assert.Equal(InfoSceneSection.Default, page.CurrentPage);
		Play.Wait(1.1f);
		Assert.Equal(500, InfoSlot.Instance.avatarImage.sprite.texture.width);
		Assert.Same(InfoSlot.Instance.AvatarSprite, page.faceSprite.sprite);

		page.ExitButton_Click();
		Play.Frames();
		Assert.Equal(Scenes.MainMenu, Scene.CurrentScene);
	}

	[Fact]
	public void SaveFaceStacksThePartsInEachGendersOrderAndBlendsHalfTransparentPixels() {
		AvatarSceneController editor = OpenEditor();
		AvatarFace face = editor.maleAvatarFace;
		// Parts 6 and 1 cover the same square. On the male face part 1 is expected on top (red),
		// and on the female face part 6 is (blue).
		PlaceOver(face.parts[6], new Vector2(-200, 30), Color.blue);
		PlaceOver(face.parts[1], new Vector2(-200, 30), Color.red);
		PlaceOver(face.parts[0], new Vector2(200, 30), new Color(1, 1, 1, 0.5f));
		PlaceOver(face.parts[2], new Vector2(100, 30), new Color(1, 1, 1, 0));

		editor.SaveFace();
		Texture2D png = SavedPng();
		Assert.Equal(500, png.width);
		// Anchored x -200 lands on pixel x 50, 200 on 450 and 100 on 350, so the 500-wide image is
		// centred on the anchor, while y 30 stays 30.
		Assert.Equal(Color.red, png.GetPixel(50, 30));
		Color back = editor.backColor, blended = png.GetPixel(450, 30);
		// Half-transparent white over the background gives the average of each channel, (back + 1)
		// / 2. The fully transparent part at pixel 350 leaves the background's green unchanged.
		Assert.Equal((back.r + 1) / 2, blended.r, 2);
		Assert.Equal((back.b + 1) / 2, blended.b, 2);
		Assert.Equal(back.g, png.GetPixel(350, 30).g, 2);
		// A spot that no test part covers is expected to take the face sprite's colour, which is
		// read from its corner pixel.
		Assert.Equal(face.faceSprite.sprite.texture.GetPixel(0, 0).r, png.GetPixel(120, 80).r, 2);

		editor.genderBox.IsMale = false;
		face = editor.femaleAvatarFace;
		PlaceOver(face.parts[6], new Vector2(-200, 30), Color.blue);
		PlaceOver(face.parts[1], new Vector2(-200, 30), Color.red);
		editor.SaveFace();
		Assert.Equal(Color.blue, SavedPng().GetPixel(50, 30));
	}

	[Fact]
	public void TheRequestedPageOpensOnceAndTheEmailLabelFollowsTheAccount() {
		Play.Boot(() => {
			Information.Instance.Username = "Sara";
			Information.Instance.Email = "a@b.cd";
			Information.Instance.EmailConfirmed = true;
		});
		AvatarSceneWindowsController.requestedPage = InfoSceneSection.Avatar;
		Play.Load("Avatar");
		AvatarSceneWindowsController page = Play.Find<AvatarSceneWindowsController>();
		Assert.True(page.editAvatarSection.myGameObject.activeSelf);
		Assert.False(page.mainPageGameObject.activeSelf);
		Assert.True(Information.Instance.IsAvatarEdited);
		// The requested page is used up on load and reset to the default, so the second load below
		// opens the default page.
		Assert.Equal(InfoSceneSection.Default, AvatarSceneWindowsController.requestedPage);
		Assert.Equal(page.registerEmailString, page.registerEmailText.text);

		Information.Instance.Password = "pw";
		Play.Load("Avatar");
		page = Play.Find<AvatarSceneWindowsController>();
		Assert.Equal(InfoSceneSection.Default, page.CurrentPage);
		// The label offers a change only when the email is confirmed and a password is stored.
		// Confirmed without a password, or unconfirmed, it offers to register.
		Assert.Equal(page.changeEmailString, page.registerEmailText.text);

		Information.Instance.EmailConfirmed = false;
		Play.Load("Avatar");
		Assert.Equal(page.registerEmailString, Play.Find<AvatarSceneWindowsController>().registerEmailText.text);
	}

	[Fact]
	public void APlayerWithoutAUsernameGetsTheGenderFormWithARandomFace() {
		Play.Boot();
		AvatarSceneWindowsController.requestedPage = InfoSceneSection.Email;
		Play.Load("Avatar");
		AvatarSceneWindowsController page = Play.Find<AvatarSceneWindowsController>();

		Assert.True(page.selectGender.myGameObject.activeSelf);
		Assert.False(page.mainPageGameObject.activeSelf);
		Assert.False(page.editAvatarSection.myGameObject.activeSelf);
		Assert.False(UI.Instance.registerLoginWindow.myGameObject.activeSelf);
		Assert.Equal(InfoSceneSection.Email, AvatarSceneWindowsController.requestedPage);
		// This load leaves the request in place, and as a static field it would carry into later
		// tests, so it is cleared here.
		AvatarSceneWindowsController.requestedPage = InfoSceneSection.Default;
	}

	[Fact]
	public void EscapeAnswersAnOpenMessageNoElseGoesToTheMainMenu() {
		AvatarSceneController editor = OpenEditor();
		bool no = false;
		UI.Instance.messageBox.Ask(Messages.DiscardChanges, null, () => no = true);
		Host.KeysDown.Add(KeyCode.Escape);
		// The first escape answers the open question with no and closes it. Only a later escape,
		// with no message open, leaves for the main menu.
		Play.Frames();
		Assert.True(no);
		Assert.False(UI.Instance.messageBox.IsActive);

		Host.KeysDown.Add(KeyCode.Escape);
		Play.Frames(2);
		Assert.Equal(Scenes.MainMenu, Scene.CurrentScene);
	}

	[Fact]
	public void TheFaceIdlesWithShortRandomPosesAndTakesAnotherPlayersParts() {
		AvatarSceneController editor = OpenEditor();
		AvatarFace face = editor.maleAvatarFace;
		int poses = 0, blinks = 0;
		// Samples every 0.05 seconds over 6.5 seconds. Poses must use the values 1 to 4, and the
		// counts of nonzero samples are bounded, so poses and blinks must happen but stay brief.
		for (float t = 0; t < 6.5f; t += 0.05f) {
			Play.Wait(0.05f);
			int move = face.myAnimator.GetInteger("move");
			if (move != 0) {
				Assert.InRange(move, 1, 4);
				poses++;
			}
			if (face.eyesAnimator.GetInteger("blink") != 0) blinks++;
		}
		Assert.InRange(poses, 1, 8);
		Assert.InRange(blinks, 1, 10);

		face.SetFace(new OnlineUser { facePartIndices = new[] { 1, 2, 0, 1, -1, 2, 9 } });
		// An index past the part's images, 9 here, is expected to become -1, while -1 passes
		// through unchanged.
		Assert.Equal(new[] { 1, 2, 0, 1, -1, 2, -1 }, face.parts.Select(p => p.SelectedIndex));
	}
}
