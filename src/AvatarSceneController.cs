/*
 * Drives the avatar editor: the gender box picks the male or female face, a category button picks
 * which face part the prev/next buttons step, and the random button rerolls the whole face. Saving
 * has three steps. It stores the gender and every part index, then draws the face and part images
 * onto a 500 by 500 texture, and writes that texture as a PNG in the persistent data path. A
 * gender change toggles the gender-specific objects and reapplies the current category, so labels
 * and highlights follow the new gender.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class AvatarSceneController : MonoBehaviour {

	public GameObject myGameObject;

	public AvatarFace maleAvatarFace;
	public AvatarFace femaleAvatarFace;

	public string[] maleFacePartNames;
	public string[] femaleFacePartNAmes;

	public Text nextButtonText;
	public Text prevButtonText;
	public string nextFormat;
	public string prevFormat;

	public Color backColor;

	public Image[] selections;
	public Text[] maleCategoryTexts;
	public Text[] femaleCategoryTexts;
	public Color selectedColor;
	public Color normalColor;

	public GenderBox genderBox;

	public GameObject[] maleGameObjects;
	public GameObject[] femaleGameObjects;

	/// <summary>
	/// Starts at the enum's zero value until a category button is clicked, so gender changes before
	/// that highlight category 0.
	/// </summary>
	private FacePart currentlyEdittingFacePart;

	private bool initialized;

	private AvatarFace SelectedAvatarFace {
		get {
			return genderBox.IsMale ? maleAvatarFace : femaleAvatarFace;
		}
	}

	private void Start () {
		// The handler is attached only here, so gender changes made before Start don't reach it
		// through the event.
		genderBox.OnGenderChange += new GenderBox.genderChanged (genderBox_OnGenderChange);
		initialized = true;
	}

	public void Activate() {
		genderBox.IsMale = Information.Instance.GetGender ();

		// Both faces are filled, so switching gender in the editor shows a ready face right away.
		if (!Information.Instance.HasFace) {
			maleAvatarFace.RandomFace ();
			femaleAvatarFace.RandomFace ();

		} else {
			maleAvatarFace.LoadCurrentFace ();
			femaleAvatarFace.LoadCurrentFace ();
		}

		// Before Start has subscribed the handler, setting IsMale above did not reach it, so it is
		// called directly to sync objects and highlights.
		if (!initialized)
			genderBox_OnGenderChange (genderBox.IsMale);

		myGameObject.SetActive (true);
	}

	public void Deactivate() {
		myGameObject.SetActive (false);
	}

	private void genderBox_OnGenderChange(bool isMale) {
		for (int i = 0; i < maleGameObjects.Length; i ++)
			maleGameObjects [i].SetActive (isMale);

		for (int i = 0; i < femaleGameObjects.Length; i ++)
			femaleGameObjects [i].SetActive (!isMale);

		maleAvatarFace.SetActive (isMale);
		femaleAvatarFace.SetActive (!isMale);

		FacePartButton_Click((int)currentlyEdittingFacePart);
	}

	public void FacePartButton_Click(int index) {
		// maleCategoryTexts and femaleCategoryTexts are indexed over selections.Length below, so
		// each needs at least that many entries.
		string partName = (genderBox.IsMale) ? maleFacePartNames [index] : femaleFacePartNAmes [index];

		// The format strings take the part name as argument {0}.
		prevButtonText.text = string.Format (prevFormat, partName);
		nextButtonText.text = string.Format (nextFormat, partName);

		for (int i = 0; i < selections.Length; i ++) {
			if (i == index) {
				selections [i].enabled = true;
				if (genderBox.IsMale)
					maleCategoryTexts [i].color = selectedColor;
				else
					femaleCategoryTexts [i].color = selectedColor;
			} else {
				selections [i].enabled = false;
				if (genderBox.IsMale)
					maleCategoryTexts [i].color = normalColor;
				else
					femaleCategoryTexts [i].color = normalColor;
			}
		}

		currentlyEdittingFacePart = (FacePart)index;
	}

	public void PrevButton_Click() {
		SelectedAvatarFace.PrevItemInPart (currentlyEdittingFacePart);
	}

	public void NextButton_Click() {
		SelectedAvatarFace.NextItemInPart (currentlyEdittingFacePart);
	}

	public void RandomFaceButton_Click() {
		SelectedAvatarFace.RandomFace ();
	}

	public void SaveChanges () {
		Information.Instance.SetGender (genderBox.IsMale);

		// Only the face of the current gender is saved; a removed part stores index -1.
		for (int i = 0; i < SelectedAvatarFace.parts.Length; i ++)
			Information.Instance.SetAvatarPart (i, SelectedAvatarFace.parts [i].SelectedIndex);

		Information.Instance.UserInfoSynced = false;

		// The PNG is written before the info slot is asked to refresh its avatar image.
		SaveFace ();
		InfoSlot.Instance.RefreshAvatarImage ();
	}

	void SaveTextureToFile(Texture2D texture, string fileName){
		byte[] bytes = texture.EncodeToPNG();
		// FileMode.Create replaces an existing file of that name; BinaryWriter writes the byte
		// array with no length prefix.
		var file = File.Open(Application.persistentDataPath + "/" + fileName, FileMode.Create);
		var binary = new BinaryWriter(file);
		binary.Write(bytes);
		file.Close();
	}

	/// <summary>
	/// Saves a random face for the stored gender without the user editing it.
	/// </summary>
	public void SaveRandomFace() {
		genderBox.IsMale = Information.Instance.GetGender ();
		SelectedAvatarFace.RandomFace ();

		SaveChanges ();
	}

	public void SaveFace () {
		// The texture has no mipmaps and uses linear color; every pixel starts as backColor.
		Texture2D texture = new Texture2D (500, 500, TextureFormat.RGBA32, false, true);
		Color[] pixels = new Color[texture.width * texture.height];
		for (int i = 0; i < pixels.Length; i ++)
			pixels [i] = backColor;
		
		texture.SetPixels (pixels);

		AddPartToFace (texture, SelectedAvatarFace.faceSprite);

		// Later parts are drawn over earlier ones, so this order sets the layering; each gender
		// uses its own order, and both need at least seven parts.
		if (genderBox.IsMale) {
			AddPartToFace (texture, SelectedAvatarFace.parts [6].SelectedImage);
			AddPartToFace (texture, SelectedAvatarFace.parts [2].SelectedImage);
			AddPartToFace (texture, SelectedAvatarFace.parts [5].SelectedImage);
			AddPartToFace (texture, SelectedAvatarFace.parts [4].SelectedImage);
			AddPartToFace (texture, SelectedAvatarFace.parts [3].SelectedImage);
			AddPartToFace (texture, SelectedAvatarFace.parts [1].SelectedImage);
			AddPartToFace (texture, SelectedAvatarFace.parts [0].SelectedImage);
		} else {
			AddPartToFace (texture, SelectedAvatarFace.parts [4].SelectedImage);
			AddPartToFace (texture, SelectedAvatarFace.parts [2].SelectedImage);
			AddPartToFace (texture, SelectedAvatarFace.parts [5].SelectedImage);
			AddPartToFace (texture, SelectedAvatarFace.parts [3].SelectedImage);
			AddPartToFace (texture, SelectedAvatarFace.parts [1].SelectedImage);
			AddPartToFace (texture, SelectedAvatarFace.parts [6].SelectedImage);
			AddPartToFace (texture, SelectedAvatarFace.parts [0].SelectedImage);
		}

		// Apply commits the SetPixel edits to the texture before it is encoded.
		texture.Apply ();

		SaveTextureToFile (texture, "Avatar_Mixed.png");
		// The texture is created here and owned by no scene object, so it is destroyed once
		// written.
		Destroy (texture);
	}

	void AddPartToFace (Texture2D newTexture, Image partImage) {
		// SelectedImage is null when a removable part is set to -1, and then nothing is drawn.
		if (partImage == null)
			return;

		// The whole sprite texture is read, not only the sprite's rect, and GetPixels needs the
		// texture to be readable.
		Texture2D partTexture = partImage.sprite.texture;
		Color[] partPixels = partTexture.GetPixels (0, 0, partTexture.width, partTexture.height);

		// x is shifted by half the 500-pixel width while y is used as is, then the part is
		// centered on that point. For example, anchoredPosition (0, 250) with a 100 by 100 part
		// gives startX 200 and startY 200, so the part covers pixels 200 to 299 on both axes.
		Vector2 partPos = partImage.rectTransform.anchoredPosition + new Vector2 (250f, 0f);

		float partHalfWidth = partTexture.width / 2f;
		float partHalfHeight = partTexture.height / 2f;

		partPos.x -= partHalfWidth;
		partPos.y -= partHalfHeight;

		int startX = (int)partPos.x;
		int endX = startX + partTexture.width;
		int startY = (int)partPos.y;
		int endY = startY + partTexture.height;

		for (int x = startX; x < endX; x ++) {
			for (int y = startY; y < endY; y ++) {
				// GetPixels returns rows from the bottom up, so (y - startY) picks the row and (x
				// - startX) the column.
				Color color = partPixels [(y - startY) * partTexture.width + (x - startX)];

				// Fully transparent pixels keep what is below. Partly transparent ones blend over
				// a visible pixel by their alpha, and alpha is blended too. For example, alpha
				// 0.25 over an opaque pixel gives 75% old color and an alpha of 0.8125. Over a
				// transparent pixel the part color is written unchanged.
				if (color.a == 0)
					continue;

				if (color.a < 1) {
					Color backColor = newTexture.GetPixel (x, y);
					if (backColor.a > 0) {
						color = Color.Lerp (backColor, color, color.a);
					}
				}

				newTexture.SetPixel (x, y, color);
			}
		}
	}


	void Update () {
		// Escape first answers No on an open message box; only when none is open does it return to
		// the main menu.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (UI.Instance.messageBox.IsActive) {
				UI.Instance.messageBox.NoButton_Click ();
				return;
			}

			Scene.Load (Scenes.MainMenu);
		}
	}
}
