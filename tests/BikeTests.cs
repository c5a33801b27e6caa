/*
 * Opens the bike shop on a booted game with a chosen coin balance. It checks the stat sliders, the
 * stepping limits, selecting an owned bike, buying one, and where each choice leads: races go to
 * matches and normal play to gameplay.
 */
using RTLService;
using UnityEngine;
using Xunit;

public class BikeTests {
	static BikeSceneController OpenBikes(int coins = 0) {
		// The balance is set in the boot callback so the shop already sees it when the scene
		// loads.
		Play.Boot(() => Information.Instance.Money = coins);
		Play.Load("Bike");
		Play.Frames();
		return Play.Find<BikeSceneController>();
	}

	[Fact]
	public void StatsAreScaledAgainstTheCatalogueAndTheStepsStopAtTheEnds() {
		BikeSceneController bikes = OpenBikes();
		Assert.Equal(0, bikes.BikeIndex);
		Assert.Equal(0.2f, bikes.speedSlider.value, 4);
		Assert.Equal(0.2f, bikes.resistanceSlider.value, 4);
		Assert.False(bikes.prevButton.interactable);
		Assert.True(bikes.selectedBackImage.enabled);
		Assert.Equal("انتخاب", bikes.selectButtonText.text);
		// Prev is disabled on the first bike, and a click still leaves the index at 0.
		bikes.PrevButton_Click();
		Assert.Equal(0, bikes.BikeIndex);

		bikes.NextButton_Click();
		Assert.Equal(0.4f, bikes.speedSlider.value, 4);
		Assert.Equal(RTL.GetText("سریع‌تر از باد", RTL.NumberFormat.English, false, bikes.lineLength), bikes.adviceText.text);
		Assert.True(bikes.lockImage.enabled);
		// The locked second bike shows its price of 1,500, with a thousands separator, on the
		// button.
		Assert.Equal("خرید 1,500", bikes.selectButtonText.text);

		bikes.NextButton_Click();
		Assert.Equal("", bikes.adviceText.text);
		bikes.NextButton_Click();
		bikes.NextButton_Click();
		// Bike 3 is the last one and not ready. Next and select are disabled and no lock shows,
		// yet a click still explains this in the message box.
		Assert.Equal(3, bikes.BikeIndex);
		Assert.Equal(0.8f, bikes.brakeSlider.value, 4);
		Assert.False(bikes.nextButton.interactable);
		Assert.False(bikes.selectButton.interactable);
		Assert.False(bikes.lockImage.enabled);
		Assert.Equal("به زودی", bikes.selectButtonText.text);
		bikes.SelectButton_Click();
		Assert.Equal("این یکی هنوز آماده نیست داداش", UI.Instance.messageBox.messageText.text);
	}

	[Fact]
	public void AnOwnedBikeIsSelectedAndTheRaceVersionGoesToMatches() {
		BikeSceneController bikes = OpenBikes();
		StoreDB.Instance.SetItemState(StoreSections.Bike, 2, StoreSlotState.Normal);
		bikes.BikeIndex = 2;
		GameController.Instance.CurrentVersion = GameVersion.Race;
		bikes.SelectButton_Click();
		Assert.Equal(2, StoreDB.Instance.SelectedBikeIndex);
		// Selecting moves the selected state, so bike 0 drops back to normal.
		Assert.Equal(StoreSlotState.Normal, StoreDB.Instance.bikes[0].state);
		Play.Frames();
		Assert.Equal(Scenes.Matches, Scene.CurrentScene);

		Play.Load("Bike");
		Play.Frames();
		// Reopening the shop starts at the selected bike.
		Assert.Equal(2, Play.Find<BikeSceneController>().BikeIndex);
		GameController.Instance.CurrentVersion = GameVersion.Normal;
		Play.Find<BikeSceneController>().SelectButton_Click();
		Play.Frames();
		Assert.Equal(Scenes.Gameplay, Scene.CurrentScene);
	}

	[Fact]
	public void BuyingTakesThePriceCountsTheQuestAndPlays() {
		BikeSceneController bikes = OpenBikes(2000);
		bikes.NextButton_Click();
		bikes.SelectButton_Click();
		Assert.Equal("داداش این موتور رو 1,500 سکه می‌خری؟", UI.Instance.messageBox.messageText.text);
		UI.Instance.messageBox.YesButton_Click();

		// 2000 coins less the 1500 price leave 500, both on the board and in the saved money.
		Assert.Equal(500, CoinsBoard.Instance.Coins);
		Assert.Equal(500, Information.Instance.Money);
		Assert.Equal(1, StoreDB.Instance.SelectedBikeIndex);
		Assert.Equal(StoreSlotState.Normal, StoreDB.Instance.bikes[0].state);
		Assert.Equal(1, PlayerPrefs.GetInt("StorePurchases"));
		Assert.Equal("انتخاب", bikes.selectButtonText.text);
		Play.Frames();
		Assert.Equal(Scenes.Gameplay, Scene.CurrentScene);

		// Destroying the store and loading another scene checks that the selection and states were
		// saved, not only held in memory.
		Object.Destroy(StoreDB.Instance.gameObject);
		Play.Load("Game");
		Assert.Equal(1, StoreDB.Instance.SelectedBikeIndex);
		Assert.Equal(StoreSlotState.Normal, StoreDB.Instance.bikes[0].state);
	}

	[Fact]
	public void TooFewCoinsOpenTheCoinsMenuAndAFreeBikeIsNoQuestAndRacesGoToMatches() {
		BikeSceneController bikes = OpenBikes(1000);
		bikes.NextButton_Click();
		bikes.SelectButton_Click();
		UI.Instance.messageBox.YesButton_Click();
		// With 1000 of the 1500 coins, the yes answer opens the coins menu, takes nothing, leaves
		// the bike locked and stays in the shop.
		Assert.True(UI.Instance.moreCoinsMenu.myGameObject.activeSelf);
		Assert.Equal(1000, CoinsBoard.Instance.Coins);
		Assert.Equal(StoreSlotState.Locked, StoreDB.Instance.bikes[1].state);
		Play.Frames();
		Assert.Equal(Scenes.Bike, Scene.CurrentScene);

		StoreDB.Instance.bikes[1].price = 0;
		GameController.Instance.CurrentVersion = GameVersion.Race;
		bikes.SelectButton_Click();
		UI.Instance.messageBox.YesButton_Click();
		Assert.Equal(StoreSlotState.Selected, StoreDB.Instance.bikes[1].state);
		// A free bike is selected without counting as a purchase.
		Assert.Equal(0, PlayerPrefs.GetInt("StorePurchases"));
		Play.Frames();
		Assert.Equal(Scenes.Matches, Scene.CurrentScene);
	}
}
