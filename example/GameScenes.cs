/*
 * Builds the objects each scene needs and fills their public fields, with solid-colour sprites as
 * placeholder art. Register hands each builder to Host under a scene name. Program loads "Game"
 * first: its builder makes the lasting managers and shared UI, then marks every root object to
 * survive later loads. The helpers at the top create a named GameObject under an optional parent,
 * add one component to it, and build single-colour sprites. The other builders create only the
 * objects of their own scene and wire them to each other.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects and wires their fields as the editor's scenes would, with
/// plain-colour placeholder art.
/// </summary>
public static class GameScenes {
	/// <summary>
	/// These names must match the strings given to SceneManager.LoadScene, both at startup and in
	/// Program's "load" command. "Matches" gets an empty builder, so loading it builds nothing
	/// here.
	/// </summary>
	public static void Register() {
		Host.Register("Game", Game);
		Host.Register("MainMenu", MainMenu);
		Host.Register("Avatar", Avatar);
		Host.Register("Bike", Bike);
		Host.Register("Gameplay", Gameplay);
		Host.Register("Matches", () => { });
		Host.Register("AdTest", AdTest);
	}

	#region Helpers
	/// <summary>
	/// The parent is set before SetActive. With parent null the object is a scene root, which the
	/// Game builder relies on when it picks roots for DontDestroyOnLoad.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, bool active = true) {
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}
	static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() {
		return Obj(name, parent, active).AddComponent<T>();
	}
	/// <summary>
	/// The label's text defaults to empty and is set after the component exists.
	/// </summary>
	static Text Label(string name, Transform parent, string text = "") {
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}
	/// <summary>
	/// Fills a width x height texture with one colour and wraps all of it in a sprite pivoted at
	/// its centre. For example, Blank(n, red, 8, 4) makes 32 red pixels in an 8 x 4 sprite.
	/// </summary>
	public static Sprite Blank(string name, Color color, int width, int height) {
		var texture = new Texture2D(width, height) { name = name };
		var pixels = new Color[width * height];
		for (int i = 0; i < pixels.Length; i++) pixels[i] = color;
		texture.SetPixels(pixels);
		return Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
	}
	/// <summary>
	/// Each call makes a fresh texture through Blank, so two images never share one. position is
	/// applied as the anchored offset.
	/// </summary>
	static Image Picture(string name, Transform parent, Color color, int width, int height, Vector2 position) {
		Image image = Add<Image>(name, parent);
		image.sprite = Blank(name, color, width, height);
		image.rectTransform.anchoredPosition = position;
		return image;
	}
	/// <summary>
	/// Default placeholder: a 4 x 4 grey sprite at the anchor, used where an image's look does not
	/// matter.
	/// </summary>
	static Image Picture(string name, Transform parent) {
		return Picture(name, parent, Color.gray, 4, 4, Vector2.zero);
	}
	static InputField Field(string name, Transform parent) { return Add<InputField>(name, parent); }
	#endregion

	#region Game (boot)
	/// <summary>
	/// Boot scene: everything built here without a parent is a root and is kept across later loads
	/// by the loop at the end. This includes the controller, UI, InfoSlot, CoinsBoard, StoreDB and
	/// the settings objects.
	/// </summary>
	static void Game() {
		GameController controller = Add<GameController>("GameController");
		controller.CurrentVersion = GameVersion.Normal;
		// GameController.DoHonorableThing indexes both arrays by FreeCoinItemType, which has one
		// member. So each array holds one entry at index 0, and a new item type needs an entry in
		// both.
		controller.honorableUrls = new[] { "https://www.instagram.com/" };
		controller.honorableRewards = new[] { 500 };

		UI ui = Add<UI>("UI");
		Transform t = ui.transform;
		ui.moreCoinsMenu = Add<MoreCoinsMenu>("MoreCoinsMenu", t);
		// myGameObject points back at the component's own object; windows such as MessageBox show
		// and hide themselves through it.
		ui.moreCoinsMenu.myGameObject = ui.moreCoinsMenu.gameObject;
		ui.blackScreen = BlackScreen(t);
		ui.lockOverlay = Obj("LockOverlay", t);
		ui.lockText = Label("LockText", ui.lockOverlay.transform);
		ui.messageBox = MessageBox(t);
		ui.questCompleteMenu = Add<QuestCompleteMenu>("QuestCompleteMenu", t);
		ui.questCompleteMenu.myGameObject = ui.questCompleteMenu.gameObject;
		ui.rateUsWindow = RateUsWindow(t);
		ui.showInfoWindow = ShowInfoWindow(t);
		ui.honorMenu = Add<HonorMenu>("HonorMenu", t);
		ui.adsFrameGameObject = Obj("AdsFrame", t);
		ui.commonUIScaler = Add<CommonUIScaler>("CommonUIScaler", t);
		ui.commonUIScaler.myRectTransform = (RectTransform)ui.commonUIScaler.transform;
		ui.commonUIScaler.adsFrameHeight = 100;
		ui.fpsText = Label("FpsText", t);
		ui.logText = Label("LogText", t);
		ui.registerLoginWindow = EmailTextBoxWindow(t);
		ui.eidiWindow = EidiWindow(t);

		// Information.Username's setter pushes new names to this slot through InfoSlot.Instance
		// whenever one exists.
		InfoSlot slot = Add<InfoSlot>("InfoSlot");
		slot.myGameObject = slot.gameObject;
		slot.myAnimator = slot.gameObject.AddComponent<Animator>();
		slot.usernameText = Label("UsernameText", slot.transform);
		slot.nicknameText = Label("NicknameText", slot.transform);
		slot.testText = Label("TestText", slot.transform);
		slot.testText2 = Label("TestText2", slot.transform);
		slot.avatarImage = Picture("AvatarImage", slot.transform);

		CoinsBoard coins = Add<CoinsBoard>("CoinsBoard");
		coins.coinsText = Label("CoinsText", coins.transform);
		coins.plusText = Label("PlusText", coins.transform);
		coins.duration = 1;
		coins.addCoinColor = Color.green;
		coins.removeCoinColor = Color.red;
		coins.offGameObject = Obj("Off", coins.transform);
		coins.offAnimator = coins.offGameObject.AddComponent<Animator>();

		StoreDB store = Add<StoreDB>("StoreDB");
		// Four bikes in store order; the numbers after each state are speed, acceleration, brake
		// and resistance. The first bike costs 0 and starts Selected, the others start Locked, and
		// only the last is flagged not available yet. Trailing strings become offerDesc through
		// Bike's params array, so the third bike gets an empty one.
		store.bikes = new[] {
			Bike("پیکان", 0, StoreSlotState.Selected, false, 100, 10, 20, 5, Color.blue, "موتور اول همیشه به یاد می‌مونه", "با این موتور 3 مرحله رو برو"),
			Bike("رعد", 1500, StoreSlotState.Locked, false, 150, 14, 25, 8, Color.red, "سریع‌تر از باد"),
			Bike("طوفان", 4000, StoreSlotState.Locked, false, 200, 18, 30, 12, Color.yellow),
			Bike("شبح", 9000, StoreSlotState.Locked, true, 250, 22, 35, 15, Color.black, "به زودی می‌رسه"),
		};

		NickNameSettings nicknames = Add<NickNameSettings>("NickNameSettings");
		// Thresholds rise 0, 1000, 5000; Information.NicknameIndex defaults to 0, the first entry.
		nicknames.nicknames = new[] {
			new NickName { title = "تازه‌کار", points = 0 },
			new NickName { title = "موتورسوار", points = 1000 },
			new NickName { title = "حرفه‌ای", points = 5000 },
		};
		// GeneralSettings.OpenRateWindow opens this address.
		Add<GeneralSettings>("GeneralSettings").rateUrl = "https://example.com/rate";
		Add<QuestManager>("QuestManager");

		VolumeSettings volume = Add<VolumeSettings>("VolumeSettings");
		volume.masterMixer = new AudioMixer { name = "Master" };
		volume.sfxMixer = new AudioMixer { name = "SFX" };
		// Volumes are on the mixer's decibel scale, from -80 as the floor up to 0.
		volume.minVolume = -80;
		volume.maxVolume = 0;

		VideoAds ads = Add<VideoAds>("VideoAds");
		ads.t = Label("AdLog", ads.transform);

		// Runs after every object above exists. Only roots are passed because DontDestroyOnLoad
		// works on root objects; children are kept along with their root.
		foreach (GameObject go in Host.Objects)
			if (go.transform.parent == null) Object.DontDestroyOnLoad(go);
	}

	/// <summary>
	/// The black screen gets a 0.5 s duration and an inactive Mascots child. That child's three
	/// images all start as the default grey placeholder.
	/// </summary>
	static BlackScreen BlackScreen(Transform parent) {
		BlackScreen black = Add<BlackScreen>("BlackScreen", parent);
		black.myAnimator = black.gameObject.AddComponent<Animator>();
		black.duration = 0.5f;
		LoadingMascot mascot = Add<LoadingMascot>("Mascots", black.transform, false);
		black.mascots = mascot.gameObject;
		mascot.images = new[] { Picture("Mascot1", mascot.transform), Picture("Mascot2", mascot.transform), Picture("Mascot3", mascot.transform) };
		mascot.allColor = Color.gray;
		mascot.oneColor = Color.white;
		mascot.duration = 0.3f;
		return black;
	}

	static MessageBox MessageBox(Transform parent) {
		MessageBox box = Add<MessageBox>("MessageBox", parent);
		box.myGameObject = box.gameObject;
		box.messageText = Label("MessageText", box.transform);
		box.okButtonGameObject = Obj("OKButton", box.transform);
		box.yesButtonGameObject = Obj("YesButton", box.transform);
		box.noButtonGameObject = Obj("NoButton", box.transform);
		// Must follow the Messages enum order, since MessageBox._Show indexes this array by
		// (int)message. Each '*' is replaced by Information.BroSisText before string.Format runs,
		// so entries 1 and 2, which contain {0}, need one argument each.
		box.messages = new[] {
			"این یکی هنوز آماده نیست *",
			"* این موتور رو {0} سکه می‌خری؟",
			"خوش اومدی {0}",
			"ایمیلت ثبت شد *",
			"ایمیلت عوض شد *",
			"این ایمیل قبلا ثبت شده *",
			"ثبت ایمیل انجام نشد *",
			"* بازی نگه داشته می‌شه، بریم سراغ چهره؟",
			"تغییرات ذخیره نمی‌شه، مطمئنی *؟",
		};
		return box;
	}

	static RateUsWindow RateUsWindow(Transform parent) {
		// Built inactive, like ShowInfoWindow; MessageBox and EmailTextBoxWindow are built active.
		RateUsWindow window = Add<RateUsWindow>("RateUsWindow", parent, false);
		window.myGameObject = window.gameObject;
		window.rateGameObject = Obj("Rate", window.transform);
		window.instagramGameObject = Obj("Instagram", window.transform);
		return window;
	}

	static ShowInfoWindow ShowInfoWindow(Transform parent) {
		ShowInfoWindow window = Add<ShowInfoWindow>("ShowInfoWindow", parent, false);
		window.myGameObject = window.gameObject;
		window.image = Picture("InfoImage", window.transform);
		window.text = Label("InfoText", window.transform);
		window.lineLength = 30;
		return window;
	}

	static EmailTextBoxWindow EmailTextBoxWindow(Transform parent) {
		EmailTextBoxWindow window = Add<EmailTextBoxWindow>("EmailTextBoxWindow", parent);
		Transform t = window.transform;
		window.myGameObject = window.gameObject;
		window.switchPanel = Obj("SwitchPanel", t);
		window.registerPanel = Obj("RegisterPanel", t);
		window.loginPanel = Obj("LoginPanel", t);
		// The three register fields and their error label sit under RegisterPanel; the two login
		// fields and theirs sit under LoginPanel.
		window.emailFieldReg = Field("EmailFieldReg", window.registerPanel.transform);
		window.passwordFieldReg = Field("PasswordFieldReg", window.registerPanel.transform);
		window.repeatPasswordFieldReg = Field("RepeatPasswordFieldReg", window.registerPanel.transform);
		window.errorTextReg = Label("ErrorTextReg", window.registerPanel.transform);
		window.emailFieldLog = Field("EmailFieldLog", window.loginPanel.transform);
		window.passwordFieldLog = Field("PasswordFieldLog", window.loginPanel.transform);
		window.errorTextLog = Label("ErrorTextLog", window.loginPanel.transform);
		// Five entries, one per failure of EmailValidationState, in the same order: Nothing first,
		// NoDotAfterAtSign last.
		window.errors = new[] {
			"ایمیلت رو بنویس *",
			"ایمیل باید با حرف شروع بشه *",
			"ایمیل حرف غیرمجاز داره *",
			"ایمیل @ نداره *",
			"بعد از @ نقطه لازمه *",
		};
		window.loginFailedError = "ایمیل یا رمز اشتباهه *";
		window.passwordsNotMatchError = "رمزها یکی نیستن *";
		window.emptyPasswordError = "رمز رو بنویس *";
		window.waitText = "صبر کن...";
		window.waitTextLogin = "در حال ورود...";
		return window;
	}

	static EidiWindow EidiWindow(Transform parent) {
		EidiWindow window = Add<EidiWindow>("EidiWindow", parent);
		window.myGameObject = window.gameObject;
		window.page1GameObject = Obj("Page1", window.transform);
		window.page2GameObject = Obj("Page2", window.transform);
		// eidiText sits on the second page; coinStringFormat has one {0} slot.
		window.eidiText = Label("EidiText", window.page2GameObject.transform);
		window.coinStringFormat = "{0} سکه عیدی";
		return window;
	}

	/// <summary>
	/// Overloads the Bike scene builder by its parameters. Each bike's sprite is an 8 x 4 block of
	/// its colour named after the bike, and advice is stored as offerDesc unchanged.
	/// </summary>
	static StoreBike Bike(string name, int price, StoreSlotState state, bool notAvailable, float speed, float acceleration, float brake, float resistance, Color color, params string[] advice) {
		return new StoreBike {
			name = name, price = price, state = state, NotAvailableYet = notAvailable,
			speed = speed, acceleration = acceleration, brake = brake, resistance = resistance,
			sprite = Blank(name, color, 8, 4), offerDesc = advice,
		};
	}
	#endregion

	#region MainMenu
	static void MainMenu() {
		// The credits window is the only object this scene gets; it starts inactive, with its
		// content's transform cast to RectTransform for scrolling between startY and endY.
		CreditsWindow credits = Add<CreditsWindow>("CreditsWindow", null, false);
		credits.myGameObject = credits.gameObject;
		credits.scroll = credits.gameObject.AddComponent<ScrollRect>();
		credits.contentTransform = (RectTransform)Obj("Content", credits.transform).transform;
		credits.startY = -300;
		credits.endY = 300;
		credits.speed = 100;
	}
	#endregion

	#region Avatar
	/// <summary>
	/// Indexed in FacePart order, seven entries each: one base colour per part.
	/// </summary>
	static readonly Color[] partColors = {
		new Color(0.4f, 0.2f, 0.1f), new Color(0.2f, 0.1f, 0.05f), new Color(0.1f, 0.5f, 0.9f), new Color(0.9f, 0.6f, 0.5f),
		new Color(0.8f, 0.1f, 0.2f), new Color(0.3f, 0.3f, 0.3f), new Color(0.95f, 0.7f, 0.6f),
	};
	/// <summary>
	/// One anchored position per part: hair at y 430 down to beard at y 120, with the ears moved to
	/// x -160.
	/// </summary>
	static readonly Vector2[] partPositions = {
		new Vector2(0, 430), new Vector2(0, 340), new Vector2(0, 300), new Vector2(0, 240),
		new Vector2(0, 170), new Vector2(0, 120), new Vector2(-160, 260),
	};

	/// <summary>
	/// SelectGenderSection is made as a root, then moved under the windows controller. Next come
	/// the editor panel with a face per gender, seven category labels per gender, and the gender
	/// box; all are then handed to the windows controller.
	/// </summary>
	static void Avatar() {
		// Built first, so that its Start runs before the controller's.
		SelectGenderSection form = Add<SelectGenderSection>("SelectGenderSection");
		form.myGameObject = form.gameObject;
		form.closeButtonGameObject = Obj("CloseButton", form.transform);
		form.maleSelected = Picture("MaleSelected", form.transform);
		form.femaleSelected = Picture("FemaleSelected", form.transform);
		form.persianInputField = Add<PersianInputField>("UsernameField", form.transform);
		// Subscribes Username_Changed to every change of the field's text.
		form.persianInputField.onValueChanged += form.Username_Changed;
		form.errorGameObject = Obj("Error", form.transform);
		form.errorText = Label("ErrorText", form.errorGameObject.transform, "* اسمت رو درست بنویس");
		form.errorMessages = new[] { "* اسمت رو بنویس", "* اسمت خیلی بلنده" };

		AvatarSceneWindowsController windows = Add<AvatarSceneWindowsController>("AvatarSceneWindowsController");
		form.transform.parent = windows.transform;
		windows.mainPageGameObject = Obj("MainPage", windows.transform);
		windows.faceSprite = Picture("FaceSprite", windows.mainPageGameObject.transform);
		windows.registerEmailText = Label("RegisterEmailText", windows.mainPageGameObject.transform);
		windows.registerEmailString = "ثبت ایمیل";
		windows.changeEmailString = "تغییر ایمیل";

		AvatarSceneController editor = Add<AvatarSceneController>("AvatarSceneController", windows.transform);
		editor.myGameObject = Obj("EditAvatarPanel", editor.transform);
		Transform t = editor.myGameObject.transform;
		editor.maleAvatarFace = Face("MaleFace", t, new Color(0.9f, 0.75f, 0.6f));
		editor.femaleAvatarFace = Face("FemaleFace", t, new Color(0.95f, 0.8f, 0.7f));
		editor.maleFacePartNames = new[] { "مو", "ابرو", "چشم", "بینی", "دهان", "ریش", "گوش" };
		editor.femaleFacePartNAmes = new[] { "مو", "ابرو", "چشم", "بینی", "دهان", "روسری", "گوش" };
		editor.nextButtonText = Label("NextButtonText", t);
		editor.prevButtonText = Label("PrevButtonText", t);
		editor.nextFormat = "{0} بعدی";
		editor.prevFormat = "{0} قبلی";
		editor.backColor = new Color(0.2f, 0.6f, 0.3f);
		// Seven slots, one per FacePart. The loop takes each label's text from the matching part
		// name, so both name arrays need at least seven entries.
		editor.selections = new Image[7];
		editor.maleCategoryTexts = new Text[7];
		editor.femaleCategoryTexts = new Text[7];
		GameObject maleCategories = Obj("MaleCategories", t), femaleCategories = Obj("FemaleCategories", t);
		for (int i = 0; i < 7; i++) {
			editor.selections[i] = Picture("Selection" + i, t);
			editor.maleCategoryTexts[i] = Label("MaleCategory" + i, maleCategories.transform, editor.maleFacePartNames[i]);
			editor.femaleCategoryTexts[i] = Label("FemaleCategory" + i, femaleCategories.transform, editor.femaleFacePartNAmes[i]);
		}
		// Each gender has a single container holding its seven category labels.
		editor.maleGameObjects = new[] { maleCategories };
		editor.femaleGameObjects = new[] { femaleCategories };
		editor.selectedColor = Color.yellow;
		editor.normalColor = Color.white;

		GenderBox gender = Add<GenderBox>("GenderBox", t);
		gender.maleImage = Picture("MaleButton", gender.transform);
		gender.femaleImage = Picture("FemaleButton", gender.transform);
		gender.maleButtonTransform = gender.maleImage.transform;
		gender.femaleButtonTransform = gender.femaleImage.transform;
		gender.smallSelected = Blank("SmallSelected", Color.yellow, 2, 2);
		gender.smallNormal = Blank("SmallNormal", Color.white, 2, 2);
		editor.genderBox = gender;
		windows.editAvatarSection = editor;
		windows.selectGender = form;
	}

	/// <summary>
	/// Seven parts: three or four images each, with the mouth, beard and ears removable.
	/// </summary>
	static AvatarFace Face(string name, Transform parent, Color skin) {
		AvatarFace face = Add<AvatarFace>(name, parent);
		face.myGameObject = face.gameObject;
		face.myAnimator = face.gameObject.AddComponent<Animator>();
		face.eyesAnimator = Obj("Eyes", face.transform).AddComponent<Animator>();
		face.faceSprite = Picture(name + "Sprite", face.transform, skin, 300, 400, new Vector2(0, 250));
		face.parts = new FacePartController[7];
		for (int p = 0; p < 7; p++) {
			// Objects are named by FacePart, Hair through Ears, and each part's images are named
			// from that, as in Hair0.
			FacePartController part = Add<FacePartController>(((FacePart)p).ToString(), face.transform);
			part.canRemove = p >= 4;
			// Even indexes get four images and odd ones three. Hair, Eyes, Mouth and Ears have
			// four; Eyebrows, Nose and Beard have three.
			part.images = new Image[p % 2 == 0 ? 4 : 3];
			for (int i = 0; i < part.images.Length; i++) {
				// Each image is 20% further toward white and 10 px taller than the one before, and
				// width shrinks 10 px per part. For Eyes (p 2), image 3 is Lerp(base, white, 0.6),
				// sized 100 x 70 at (0, 300); all images of a part share its position.
				Color c = Color.Lerp(partColors[p], Color.white, i * 0.2f);
				part.images[i] = Picture(part.name + i, part.transform, c, 120 - p * 10, 40 + i * 10, partPositions[p]);
			}
			face.parts[p] = part;
		}
		return face;
	}
	#endregion

	#region Bike
	static void Bike() {
		// Bike selection screen: one slider for each of StoreBike's speed, acceleration, brake and
		// resistance, plus prev, next and select buttons.
		BikeSceneController bikes = Add<BikeSceneController>("BikeSceneController");
		Transform t = bikes.transform;
		bikes.bikeNameText = Label("BikeNameText", t);
		bikes.adviceText = Label("AdviceText", t);
		bikes.selectButtonText = Label("SelectButtonText", t);
		bikes.speedSlider = Add<Slider>("SpeedSlider", t);
		bikes.accelerationSlider = Add<Slider>("AccelerationSlider", t);
		bikes.brakeSlider = Add<Slider>("BrakeSlider", t);
		bikes.resistanceSlider = Add<Slider>("ResistanceSlider", t);
		bikes.bikeImage = Picture("BikeImage", t);
		bikes.selectedBackImage = Picture("SelectedBackImage", t);
		bikes.lockImage = Picture("LockImage", t);
		bikes.prevButton = Add<Button>("PrevButton", t);
		bikes.nextButton = Add<Button>("NextButton", t);
		bikes.selectButton = Add<Button>("SelectButton", t);
		bikes.lineLength = 20;
		bikes.buyStringFormat = "خرید {0}";
		bikes.selectString = "انتخاب";
		bikes.notAvailableYet = "به زودی";
	}
	#endregion

	#region Gameplay
	static void Gameplay() {
		// Chain of references: gameplay, then environment, then cameraManager, then cameraInfo,
		// then the camera, which is a separate root.
		GameplayControllerBase gameplay = Add<GameplayControllerBase>("GameplayController");
		gameplay.environment = Add<EnvironmentController>("Environment", gameplay.transform);
		gameplay.environment.cameraManager = Add<CameraManager>("CameraManager", gameplay.environment.transform);
		CameraInfo info = Add<CameraInfo>("CameraInfo", gameplay.environment.cameraManager.transform);
		gameplay.environment.cameraManager.cameraInfo = info;
		info.myCamera = Add<Camera>("Main Camera");
		// For CameraInfo.CameraBounds, size 5 and aspect 16/9 give a view 10 high and about 17.78
		// wide around (0, 0). That is x from about -8.89 to 8.89 and y from -5 to 5.
		info.myCamera.orthographicSize = 5;
		info.myCamera.aspect = 16f / 9f;
		info.myCamera.transform.position = new Vector3(0, 0, -10);

		BackgroundEqualLayer trees = Add<BackgroundEqualLayer>("Trees");
		trees.items = new Transform[4];
		// Four trees 10 units apart at y 2: x 0, 10, 20 and 30.
		for (int i = 0; i < 4; i++) {
			trees.items[i] = Obj("Tree" + i, trees.transform).transform;
			trees.items[i].localPosition = new Vector3(i * 10, 2, 0);
		}

		BackgroundShopsLayer shops = Add<BackgroundShopsLayer>("Shops");
		shops.elements = new BackgroundElement[3];
		for (int i = 0; i < 3; i++) {
			BackgroundElement shop = Add<BackgroundElement>("Shop" + i, shops.transform);
			shop.myTransform = shop.transform;
			// Shop i's surface runs from x -2 - i with width 4 + 2i, so its right end is 2 + i.
			// Shop 0 spans -2..2 and shop 2 spans -4..4, making BackgroundElement.LastX the shop's
			// world x plus 2, 3 or 4.
			shop.streetSurface = new Rect(-2 - i, -1, 4 + 2 * i, 1);
			shops.elements[i] = shop;
		}

		WheelTrackManager tracks = Add<WheelTrackManager>("WheelTrackManager");
		// The prefab is its own root object. A second WheelTrack under the pool serves as the
		// sample at half scale.
		tracks.wheelTrackPrefab = Obj("WheelTrack");
		tracks.poolTransform = Obj("WheelTrackPool").transform;
		tracks.sampleTransform = Obj("WheelTrack", tracks.poolTransform).transform;
		tracks.sampleTransform.localScale = new Vector3(0.5f, 0.5f, 1);
		tracks.count = 5;

		Add<HUD>("HUD");
		TouchAgent touch = Add<TouchAgent>("TouchAgent");
		touch.TouchingCamera = info.myCamera;
		touch.Culling = -1;
		Add<TouchPad>("TouchPad");
	}
	#endregion

	#region AdTest
	static void AdTest() {
		AdPlaylTest test = Add<AdPlaylTest>("AdPlaylTest");
		test.availableText = Label("AvailableText", test.transform);
		test.logText = Label("LogText", test.transform);
	}
	#endregion
}
