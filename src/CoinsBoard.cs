/*
 * Holds the player's coin count, saves every change to Information.Instance.Money and animates the
 * on-screen figure toward the new total. _AddCoins updates the real count at once. It then either
 * counts the display up in Update, with the component enabled only while animating, or jumps
 * straight to the total. A floating label sums changes of the same sign and is cleared only when
 * the last pending fade timer ends. Start loads the saved money and disables the component, so
 * Update stays idle until an animated add.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CoinsBoard : MonoBehaviour {
	#region Unity Attributes
	public Text coinsText;
	public Text plusText;
	public float duration;
	public Color addCoinColor;
	public Color removeCoinColor;
	public GameObject offGameObject;
	public Animator offAnimator;
	#endregion
	#region Singleton
	private static CoinsBoard _instance;
	public static CoinsBoard Instance {
		get { return _instance; }
	}
	private void Awake() {
		// The first CoinsBoard to wake becomes the instance; later ones are ignored.
		if (_instance == null) { _instance = this; }
	}
	#endregion
	#region Private Attributes
	private float time;
	private float flow;
	private float lasFlow;
	private int startCoins;
	private int diff;
	private int coins;
	private int displayingCoins;
	private int thisGameCoins;
	private int plusAmount;
	private int fadeRequests;
	#endregion
	#region Properties
	public int Coins { get { return coins; } }
	private int DisplayingCoins {
		get { return displayingCoins; }
		set { 
			displayingCoins = value;
			coinsText.text = MathHelper.GetStringWithComma(displayingCoins);
		}
	}
	public int ThisGameCoins { get { return thisGameCoins; } }
	#endregion
	#region Unity Messages
	private void Start () {
		offGameObject.SetActive(false);

		DisplayingCoins = coins = Information.Instance.Money;
		plusText.text = string.Empty;
		enabled = false;
	}

	#endregion
	#region Events
	public void ShowOffSection() {
		offAnimator.SetBool("on", true);
	}
	public void HideOffSection() {
		offAnimator.SetBool("on", false);
	}
	public void PlusButton_Click() {
		UI.Instance.moreCoinsMenu.Activate();
	}
	#endregion
	public void NewGameStarted() {
		thisGameCoins = 0;
	}
	public void Add(int number) {
		Add(number, true);
	}
	public void Add(int number, bool animating) {
		_AddCoins(number, animating);
	}
	private void _AddCoins(int number, bool animating) {
		// Zero changes nothing and shows no label or animation.
		if (number == 0) { return; }

		coins += number;
		thisGameCoins += number;
		Information.Instance.Money = this.coins;

		// For example, +50 then +30 shows 80 with a plus sign, and a following -20 restarts the
		// label at -20.
		if (plusAmount == 0) {
			plusAmount = number;
			plusText.text = (plusAmount > 0 ? "+" : string.Empty) + MathHelper.GetStringWithComma(plusAmount);
		}
		else {
			bool positive1 = plusAmount > 0;
			bool positive2 = number > 0;
			if (positive1 == positive2) {
				plusAmount += number;
				plusText.text = (plusAmount > 0 ? "+" : string.Empty) + MathHelper.GetStringWithComma(plusAmount);
			}
			else {
				plusAmount = number;
				plusText.text = (plusAmount > 0 ? "+" : string.Empty) + MathHelper.GetStringWithComma(plusAmount);
			}
		}

		if (animating) {
			// The animation starts from the figure now on screen, so an add during an animation
			// carries on from there.
			startCoins = DisplayingCoins;
			diff = this.coins - DisplayingCoins;
			time = 0f;
			enabled = true;

			StartCoroutine(FadePlusTextAfter(duration * 2));
		}
		else {
			StartCoroutine(FadePlusTextAfter(duration * 2));
			DisplayingCoins = coins;
		}
	}
	private IEnumerator FadePlusTextAfter(float delay) {
		// Each add starts its own timer. Only when the count falls back to zero, meaning no newer
		// add is waiting, does the label clear.
		fadeRequests++;
		yield return new WaitForSeconds(delay);
		fadeRequests--;
		if (fadeRequests == 0) {
			plusAmount = 0;
			plusText.text = string.Empty;
		}
	}
	public void SetCoins(int coinsNumber) {
		coins = coinsNumber;
		DisplayingCoins = coins;
	}
	
	//Animation
	private void Update () {
		// Skipped while time is paused, since the next line divides by timeScale.
		if (Time.timeScale == 0) { return; }
		// Dividing by timeScale gives real time. For example, deltaTime 0.01 at timeScale 0.5 adds
		// 0.02.
		time += Time.deltaTime / Time.timeScale;
		float flow = GalvelioActionCare.GetEaseFlow(time / duration, GalvelioEaseMode.CubicOut);
		if (flow >= 1) {
			flow = 1;
			enabled = false;
		}
		// flow is capped at 1 on the last frame, so the display lands exactly on startCoins +
		// diff.
		int displaying = (int)(flow * diff);
		DisplayingCoins = startCoins + displaying;
	}
}
