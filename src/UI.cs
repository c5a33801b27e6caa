/*
 * Scene-wide holder of shared UI windows, reached through a static instance set by the first UI to
 * wake. Start closes the windows and the lock overlay and shows the ad frame only if ads are not
 * removed. Info popups requested while the gameplay HUD is active are kept and shown later through
 * CheckForInfo.
 */
using RTLService;
using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour {

	#region Singleton
	private static UI _instance;
	public static UI Instance {
		get { return _instance; }
	}
	private void Awake() {
		if (_instance == null) {
			_instance = this;
		}
	}
	#endregion
	#region Unity Attributes
	public MoreCoinsMenu moreCoinsMenu;
	public BlackScreen blackScreen;
	public GameObject lockOverlay;
	public MessageBox messageBox;
	public Text lockText;
	public QuestCompleteMenu questCompleteMenu;
	public RateUsWindow rateUsWindow;
	public ShowInfoWindow showInfoWindow;
	public HonorMenu honorMenu;
	public GameObject adsFrameGameObject;
	public CommonUIScaler commonUIScaler;

	public Text fpsText;
	public Text logText;
	public EmailTextBoxWindow registerLoginWindow;
	public EidiWindow eidiWindow;
	#endregion
	#region Private Attributes
	private UIScaler currentUIScaler;
	private Sprite infoSprite;
	private string infoText;
	private string infoHref;
	#endregion
	#region Properties
	public UIScaler CurrentUIScaler {
		get { return currentUIScaler; }
		set { currentUIScaler = value; }
	}
	#endregion
	#region Unity Message
	private void Start () {
		moreCoinsMenu.Deactivate();
		messageBox.Deactivate();
		questCompleteMenu.Deactivate();
		registerLoginWindow.Deactivate();
		eidiWindow.Deactivate();

		lockOverlay.SetActive(false);
		
		adsFrameGameObject.SetActive(!Information.Instance.IsAdsRemoved);
	}
	#endregion
	public void LockEverything(string text) {
		lockText.text = text;
		lockOverlay.SetActive(true);
	}
	public void UnlockEverything() {
		lockOverlay.SetActive(false);
	}
	public void ShowInfoWhenItIsConvinient(Sprite sprite, string text, string href) {
		// Only one popup is kept, so a new request during gameplay replaces an earlier one that
		// was not yet shown.
		if (Scene.CurrentScene == Scenes.Gameplay && HUD.Instance.IsActive) {
			infoSprite = sprite;
			infoText = text;
			infoHref = href;
		}
		else {
			showInfoWindow.Activate(sprite, text, href);
		}
	}
	public bool CheckForInfo() {
		// infoSprite doubles as the pending flag and is cleared after showing, so a second call
		// returns false.
		if (infoSprite != null) {
			showInfoWindow.Activate(infoSprite, infoText, infoHref);
			infoSprite = null;
			return true;
		}
		return false;
	}
	public void AdsRemoved() {
		// Each scaler is refreshed only if present, and the ad frame is then hidden.
		if (currentUIScaler != null) {
			CurrentUIScaler.Refresh();
		}
		if (commonUIScaler != null) {
			commonUIScaler.Refresh();
		}

		adsFrameGameObject.SetActive(false);
	}


}
