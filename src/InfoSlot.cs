/*
 * Player info header showing the username, nickname level and avatar, reached through a static
 * instance. From gameplay, edit requests pause time and ask before loading the Avatar scene, and
 * cancelling restores the earlier time scale. From other scenes they load the Avatar scene at
 * once. The avatar is read from Avatar_Mixed.png under persistentDataPath with a WWW request and
 * turned into a sprite, while testText shows the path or the error.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;

public class InfoSlot : MonoBehaviour {
    #region Singleton
    private static InfoSlot _instance;
    public static InfoSlot Instance {
        get { return _instance; }
    }
    private void Awake() {
        if (_instance == null) { _instance = this; }
    }
    #endregion
    #region Unity Attributes
    public GameObject myGameObject;
	public Animator myAnimator;

	public Text usernameText;
	public Text nicknameText;
	public Text testText;
	public Text testText2;
	public Image avatarImage;

	public Sprite AvatarSprite;
	#endregion
	#region Unity Messages
	private void Start () {
		// Gives the screen the longest possible sleep timeout.
		Screen.sleepTimeout = int.MaxValue;
		SetUsername(Information.Instance.Username);
		SetLevel(Information.Instance.NicknameIndex);
		RefreshAvatarImage();

		// testText2 shows the screen height and dpi.
		testText2.text = Screen.height.ToString() + ", dpi=" + Screen.dpi;
	}
	#endregion
	#region Events
	public void SetUsername(string username) {
		usernameText.text = username;
	}
	public void SetLevel(int level) {
		// The level number comes first. Level 0 shows "(1)" and then the first nickname's title,
		// so level must be a valid index into nicknames.
		nicknameText.text = string.Format("({1}) {0}", NickNameSettings.Instance.nicknames[level].title, 
			level + 1);
	}

	/// <summary>
	/// The Animator "state" integer is 0 for everything, 1 for just coins and 2 for nothing.
	/// </summary>
	public void ShowNothing() { myAnimator.SetInteger("state", 2); }
	public void ShowJustCoins() { myAnimator.SetInteger("state", 1); }
	public void ShowEverything() { myAnimator.SetInteger("state", 0); }

	float timeScaleBeforeAvatarRequest;
	public void EditUsernameRequest() {
		if (Scene.CurrentScene == Scenes.Gameplay) {
			// The time scale is saved before pausing so that _CancelGoToAvatarScene can put it
			// back.
			timeScaleBeforeAvatarRequest = Time.timeScale;
			Time.timeScale = 0;
			UI.Instance.messageBox.Ask(Messages.GoToAvatarConfirm, _GoToEditUsernameScene, _CancelGoToAvatarScene);
		}
		else {
			AvatarSceneWindowsController.requestedPage = InfoSceneSection.Username;
			Scene.Load(Scenes.Avatar);
		}
	}
	private void _GoToEditUsernameScene() {
		// Time is unpaused before leaving, since the pause was set only for the question.
		Time.timeScale = 1;
		AvatarSceneWindowsController.requestedPage = InfoSceneSection.Username;
		Scene.Load(Scenes.Avatar);
	}
	public void EditAvatarRequest() {
		if (Scene.CurrentScene == Scenes.Gameplay) {
			timeScaleBeforeAvatarRequest = Time.timeScale;
			Time.timeScale = 0;
			UI.Instance.messageBox.Ask(Messages.GoToAvatarConfirm, _GoToAvatarScene, _CancelGoToAvatarScene);
		}
		else {
			AvatarSceneWindowsController.requestedPage = InfoSceneSection.Avatar;
			Scene.Load(Scenes.Avatar);
		}
	}
	private void _GoToAvatarScene() {
		Time.timeScale = 1;
		Scene.Load(Scenes.Avatar);
	}
	private void _CancelGoToAvatarScene() {
		Time.timeScale = timeScaleBeforeAvatarRequest;
	}
	public void RefreshAvatarImage() {
		StartCoroutine(_RefreshAvatar());
	}
	private IEnumerator _RefreshAvatar() {
		string path = string.Format("{0}/Avatar_Mixed.png", Application.persistentDataPath);
		testText.text = path;
		// With no saved avatar, the current image is kept and only testText reports the missing
		// file.
		if (!File.Exists(path)) {
			testText.text = "Not exist in " + path;
			yield break;
		}

		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
			path = path.Replace("/", "\\");
		}
		path = "file://" + path;
		testText.text = path;
		WWW www = new WWW(path);
		yield return www;
		if (string.IsNullOrEmpty(www.error)) {

			// The sprite covers the whole texture with its pivot at the centre and is also kept in
			// AvatarSprite for other readers.
			Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
			avatarImage.sprite = sprite;
			AvatarSprite = sprite;
		}
		else {
			testText.text = "Err:" + www.error;
		}
	}
	#endregion
}
