/*
 * Shows one bike at a time from StoreDB's bike list and lets the player step through the bikes,
 * buy a locked one or pick one to ride. Start first scans every bike for the minimum and maximum
 * speed, acceleration, brake and resistance. It sets BikeIndex only after that, because the
 * BikeIndex setter uses those bounds to scale each stat bar. The setter is the one place that
 * redraws the whole view, so the button handlers only move the index or change store state and
 * rely on it. Buying goes through the message box's confirm callback, which charges coins on
 * CoinsBoard before marking the bike selected.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using RTLService;

public class BikeSceneController : MonoBehaviour {

	#region Unity Attributes
	public Text bikeNameText;
	public Text adviceText;
	public Text selectButtonText;
	public Slider speedSlider;
	public Slider accelerationSlider;
	public Slider brakeSlider;
	public Slider resistanceSlider;
	public Image bikeImage;
	public Image selectedBackImage;
	public Button prevButton;
	public Button nextButton;
	public Button selectButton;
	public int lineLength;

	public Image lockImage;
	public string buyStringFormat;
	public string selectString;
	public string notAvailableYet;
	#endregion
	#region Private Attributes
	/// <summary>
	/// Kept within 0 to bikes.Length - 1 by the BikeIndex setter; the click handlers read it
	/// directly.
	/// </summary>
	private int bikeIndex;
	
	/// <summary>
	/// Bounds over all bikes, filled in Start; the setter divides by max minus min for each stat.
	/// </summary>
	private float minSpeed;
	private float maxSpeed;
	private float minAcc;
	private float maxAcc;
	private float minBrake;
	private float maxBrake;
	private float minResistance;
	private float maxResistance;

	#endregion
	#region Properties
	public int BikeIndex {
		get { return bikeIndex; }
		set {
			// Clamping lets Next and Prev add or subtract one without checks. For example, index 0
			// minus one stays 0.
			bikeIndex = Mathf.Clamp(value, 0, StoreDB.Instance.bikes.Length - 1);
			bikeNameText.text = StoreDB.Instance.bikes[bikeIndex].name;
			// A null or empty offer list clears the advice. Otherwise an entry is picked at random
			// on every refresh, so showing the same bike again can show different advice.
			if (StoreDB.Instance.bikes[bikeIndex].offerDesc == null ||
				StoreDB.Instance.bikes[bikeIndex].offerDesc.Length == 0) {
				adviceText.text = string.Empty;
			}
			else {
				string desc = StoreDB.Instance.bikes[bikeIndex].offerDesc[UnityEngine.Random.Range(0, StoreDB.Instance.bikes[bikeIndex].offerDesc.Length)];
				adviceText.text = RTL.GetText(desc, RTL.NumberFormat.English, false, lineLength);
			}
			// The offer sprite is used when set; otherwise the plain sprite is used.
			if (StoreDB.Instance.bikes[bikeIndex].offerSprite != null) {
				bikeImage.sprite = StoreDB.Instance.bikes[bikeIndex].offerSprite;
			}
			else {
				bikeImage.sprite = StoreDB.Instance.bikes[bikeIndex].sprite;
			}
			
			// Normalises the stat to 0..1 against all bikes. For example, speed 15 with min 10 and
			// max 20 gives 0.5, which GetInRange keeps at 0.5.
			float speedValue = (StoreDB.Instance.bikes[bikeIndex].GetSpeed() - minSpeed) / (maxSpeed - minSpeed);
			speedValue = GetInRange(speedValue);
			speedSlider.value = speedValue;
			float accValue = (StoreDB.Instance.bikes[bikeIndex].GetAcceleration() - minAcc) / (maxAcc - minAcc);
			accValue = GetInRange(accValue);
			accelerationSlider.value = accValue;
			float brakeValue = (StoreDB.Instance.bikes[bikeIndex].GetBrake() - minBrake) / (maxBrake - minBrake);
			brakeValue = GetInRange(brakeValue);
			brakeSlider.value = brakeValue;
			float resistanceValue = (StoreDB.Instance.bikes[bikeIndex].GetResistance() - minResistance) / (maxResistance - minResistance);
			resistanceValue = GetInRange(resistanceValue);
			resistanceSlider.value = resistanceValue;
			
			// Prev and Next are greyed out at the two ends of the list.
			prevButton.interactable = bikeIndex > 0;
			nextButton.interactable = bikeIndex < StoreDB.Instance.bikes.Length - 1;


			// There are three looks: not available yet (no lock, no highlight), locked (lock and
			// price), and owned (highlight and select text).
			if (StoreDB.Instance.bikes[bikeIndex].NotAvailableYet) {
				selectedBackImage.enabled = false;
				lockImage.enabled = false;
				selectButtonText.text = notAvailableYet;
			}
			else {
				if (StoreDB.Instance.bikes[bikeIndex].state == StoreSlotState.Locked) {
					selectedBackImage.enabled = false;
					lockImage.enabled = true;
					selectButtonText.text = string.Format(buyStringFormat, MathHelper.GetStringWithComma(StoreDB.Instance.bikes[bikeIndex].price));
				}
				else {
					selectedBackImage.enabled = true;
					lockImage.enabled = false;
					selectButtonText.text = selectString;
				}
			}

			// Only bikes that are not yet available disable the button; locked bikes stay
			// clickable so they can be bought.
			selectButton.interactable = !StoreDB.Instance.bikes[bikeIndex].NotAvailableYet;
		}
	}
	/// <summary>
	/// Maps 0..1 onto 0.2..0.8, so 0 gives 0.2 and 1 gives 0.8. The weakest bike's bar is never
	/// empty and the strongest is never full.
	/// </summary>
	private float GetInRange(float value) {
		value *= 0.6f;
		value += 0.2f;
		return value;
	}
	#endregion
	#region Unity Messages
	private void Start() {
		// Without a GameController the game scene load is started, but the rest of Start still
		// runs.
		if (GameController.Instance == null) {
			Scene.LoadGame();
		}

		// Minimums start at float.MaxValue so the first bike's value replaces them.
		minSpeed = minAcc = minBrake = minResistance = float.MaxValue;
		maxSpeed = maxAcc = maxBrake = maxResistance = 0;

		for (int i=0; i < StoreDB.Instance.bikes.Length; i++) {
			minSpeed = Mathf.Min(minSpeed, StoreDB.Instance.bikes[i].GetSpeed());
			maxSpeed = Mathf.Max(maxSpeed, StoreDB.Instance.bikes[i].GetSpeed());
			minAcc = Mathf.Min(minAcc, StoreDB.Instance.bikes[i].GetAcceleration());
			maxAcc = Mathf.Max(maxAcc, StoreDB.Instance.bikes[i].GetAcceleration());
			minBrake = Mathf.Min(minBrake, StoreDB.Instance.bikes[i].GetBrake());
			maxBrake = Mathf.Max(maxBrake, StoreDB.Instance.bikes[i].GetBrake());
			minResistance = Mathf.Min(minResistance, StoreDB.Instance.bikes[i].GetResistance());
			maxResistance = Mathf.Max(maxResistance, StoreDB.Instance.bikes[i].GetResistance());
		}
		// Opens on the bike that is currently selected in the store.
		BikeIndex = StoreDB.Instance.SelectedBikeIndex;
	}
	#endregion
	#region Events
	public void NextButton_Click() {
		BikeIndex++;
	}
	public void PrevButton_Click() {
		BikeIndex--;
	}
	public void SelectButton_Click() {
		if (StoreDB.Instance.bikes[bikeIndex].NotAvailableYet) {
			UI.Instance.messageBox.ShowMessage(Messages.ItemIsNotAvailableNow);
		}
		else {
			if (StoreDB.Instance.bikes[bikeIndex].state != StoreSlotState.Locked) {
				// The old selection is reset first. If the shown bike is already the selected one,
				// the second call sets it back to Selected.
				StoreDB.Instance.SetItemState(StoreSections.Bike, StoreDB.Instance.SelectedBikeIndex, StoreSlotState.Normal);
				StoreDB.Instance.SetItemState(StoreSections.Bike, bikeIndex, StoreSlotState.Selected);
				if (GameController.Instance.CurrentVersion == GameVersion.Race) {
					Scene.Load(Scenes.Matches);
				}
				else {
					Scene.Load(Scenes.Gameplay);
				}
			}
			else {
				// Locked bikes ask for confirmation with the price shown; only a yes runs
				// _BuyConfirmed.
				UI.Instance.messageBox.Ask(Messages.BuyConfirm, _BuyConfirmed, null, MathHelper.GetStringWithComma(StoreDB.Instance.bikes[bikeIndex].price));
			}
		}
	}
	private void _BuyConfirmed() {
		// Coins are charged only if enough are held; otherwise the more-coins menu opens.
		if (CoinsBoard.Instance.Coins >= StoreDB.Instance.bikes[bikeIndex].price) {
			int itemPrice = StoreDB.Instance.bikes[bikeIndex].price;
			CoinsBoard.Instance.Add(-itemPrice);
			StoreDB.Instance.SetItemState(StoreSections.Bike, StoreDB.Instance.SelectedBikeIndex, StoreSlotState.Normal);
			StoreDB.Instance.SetItemState(StoreSections.Bike, bikeIndex, StoreSlotState.Selected);
			// Free bikes are not counted as store purchases for quests.
			if (itemPrice > 0) {
				QuestManager.Instance.BoughtSomethingFromStore();
			}

			// Reassigning the same index reruns the setter, so the bike is redrawn as owned.
			BikeIndex = BikeIndex;
			// As on select, the race version goes to Matches.
			Scene.Load(GameController.Instance.CurrentVersion == GameVersion.Race ? Scenes.Matches : Scenes.Gameplay);
		}
		else {
			UI.Instance.moreCoinsMenu.Activate();
		}
	}
	public void BackButton_Click() {
		Scene.Load(Scenes.MainMenu);
	}
	#endregion
}
