/*
 * Tests the UI windows after boot: the coins board count and plus text, the gift window, the
 * credits scroll, the rating window, deferred info, the lock overlay and ads frame, the message
 * box, the black screen and the loading mascot. Time advances through Play.Wait in 0.05 s frames
 * or through Host.Frame with an explicit delta. Play.Output captures console lines to check which
 * URL each button opens.
 */
using UnityEngine;
using Xunit;

public class WindowTests {
	[Fact]
	public void AnimatedCoinsCountUpAndInstantOnesShowAtOnce() {
		Play.Boot(() => Information.Instance.Money = 1000);
		Play.Frames();
		CoinsBoard coins = CoinsBoard.Instance;
		// Money updates at once, but the text starts from the old 1,000 and counts up.
		coins.Add(500);
		Assert.Equal(1500, Information.Instance.Money);
		Assert.Equal("1,000", coins.coinsText.text);
		Play.Wait(0.2f);
		int shown = int.Parse(coins.coinsText.text.Replace(",", ""));
		// At 0.2 s the shown value lies strictly between the old and new totals.
		Assert.InRange(shown, 1001, 1499);
		Play.Wait(1);
		Assert.Equal("1,500", coins.coinsText.text);
		// By about 1.2 s the count has finished at 1,500, and the board has disabled itself.
		Assert.False(coins.enabled);

		// Passing false shows the new total immediately. ThisGameCoins is 500 - 300 = 200, the sum
		// of this session's adds.
		coins.Add(-300, false);
		Assert.Equal("1,200", coins.coinsText.text);
		Assert.Equal(200, coins.ThisGameCoins);
	}

	[Fact]
	public void ThePlusTextSumsOneSignRestartsOnTheOtherAndFades() {
		Play.Boot();
		Play.Frames();
		CoinsBoard coins = CoinsBoard.Instance;
		coins.Add(50, false);
		coins.Add(30, false);
		// Two adds of the same sign sum to +80.
		Assert.Equal("+80", coins.plusText.text);
		Play.Wait(1);
		coins.Add(-20, false);
		// An add of the opposite sign replaces the sum instead of subtracting from it.
		Assert.Equal("-20", coins.plusText.text);
		Play.Wait(1.5f);
		// The text is still shown 1.5 s after the last add and is empty about 0.6 s later, so the
		// fade ends in that window.
		Assert.Equal("-20", coins.plusText.text);
		Play.Wait(0.6f);
		Assert.Equal("", coins.plusText.text);

		coins.PlusButton_Click();
		Assert.True(UI.Instance.moreCoinsMenu.myGameObject.activeSelf);
	}

	[Fact]
	public void TheGiftWindowTurnsItsPageThenGivesTheCoins() {
		Play.Boot();
		EidiWindow eidi = UI.Instance.eidiWindow;
		// The amount is written into the first page's text; coins stay at 0 until the second
		// click.
		eidi.Activate(250);
		Assert.Equal("250 سکه عیدی", eidi.eidiText.text);
		Assert.True(eidi.page1GameObject.activeSelf);
		eidi.Button_Click();
		Assert.True(eidi.page2GameObject.activeSelf);
		Assert.Equal(0, CoinsBoard.Instance.Coins);
		eidi.Button_Click();
		// The second click credits the 250 coins and closes the window.
		Assert.Equal(250, CoinsBoard.Instance.Coins);
		Assert.False(eidi.myGameObject.activeSelf);
	}

	[Fact]
	public void CreditsScrollLoopAndPauseWhileDragged() {
		Play.Boot();
		CreditsWindow credits = Play.Find<CreditsWindow>();
		credits.Activate();
		// The content starts at -300 and scrolls up 100 units per second.
		Assert.Equal(-300, credits.contentTransform.anchoredPosition.y);
		Play.Wait(1);
		Assert.Equal(-200, credits.contentTransform.anchoredPosition.y, 1);
		credits.DragStarted();
		Play.Wait(1);
		// While dragged, the position stays put.
		Assert.Equal(-200, credits.contentTransform.anchoredPosition.y, 1);
		credits.DragEnded();
		Host.Frame(4.95f);
		// After 4.95 s the content is at -200 + 495 = 295. Another 0.1 s would carry it past the
		// end, and it wraps back to exactly -300.
		Assert.Equal(295, credits.contentTransform.anchoredPosition.y, 1);
		Host.Frame(0.1f);
		Assert.Equal(-300, credits.contentTransform.anchoredPosition.y, 1);
		credits.CloseButton_Click();
		Assert.False(credits.myGameObject.activeSelf);
	}

	[Fact]
	public void RatingMarksTheGameRatedAndInstagramRewards() {
		Play.Boot();
		RateUsWindow window = UI.Instance.rateUsWindow;
		window.ActivateRate();
		// OK on the rate page opens a URL and marks the game rated, but the window stays open.
		Assert.Equal("OpenURL: https://example.com/rate\n", Play.Output(window.OKButton_Click));
		Assert.True(Information.Instance.IsRated);
		Assert.True(window.myGameObject.activeSelf);

		window.ActivateInstagram();
		Assert.False(window.rateGameObject.activeSelf);
		// OK on the second page opens its URL, rewards 500 coins and closes the window.
		Assert.Equal("OpenURL: https://www.instagram.com/\n", Play.Output(window.OKButton_Click));
		Assert.Equal(500, CoinsBoard.Instance.Coins);
		Assert.False(window.myGameObject.activeSelf);
	}

	[Fact]
	public void InfoWaitsWhileTheGameplayHUDShows() {
		Play.Boot();
		Sprite sprite = GameScenes.Blank("Info", Color.white, 2, 2);
		ShowInfoWindow info = UI.Instance.showInfoWindow;
		UI.Instance.ShowInfoWhenItIsConvinient(sprite, "abc 1,500.25", "https://example.com/a");
		Assert.True(info.myGameObject.activeSelf);
		// The shown text has its word order and letters reversed, while the number keeps its
		// digits, comma and point in order.
		Assert.Equal("1,500.25 cba", info.text.text);
		Assert.Equal("OpenURL: https://example.com/a\n", Play.Output(info.Clicked));
		info.CloseButton_Clicked();

		Play.Load("Gameplay");
		UI.Instance.ShowInfoWhenItIsConvinient(sprite, "xyz", "https://example.com/b");
		// In Gameplay the info is held back instead of shown.
		Assert.False(info.myGameObject.activeSelf);
		// CheckForInfo shows the pending info and returns true. The second call returns false
		// because nothing waits.
		Assert.True(UI.Instance.CheckForInfo());
		Assert.True(info.myGameObject.activeSelf);
		Assert.Equal("zyx", info.text.text);
		Assert.False(UI.Instance.CheckForInfo());
	}

	[Fact]
	public void TheLockOverlayShowsItsTextAndRemovedAdsFreeTheirFrame() {
		Play.Boot();
		Play.Frames();
		UI ui = UI.Instance;
		Assert.False(ui.lockOverlay.activeSelf);
		Assert.True(ui.adsFrameGameObject.activeSelf);
		// The scaler sits at 50 while the ads frame shows and drops to 0 after ads are removed.
		Assert.Equal(50, ui.commonUIScaler.myRectTransform.anchoredPosition.y);
		ui.LockEverything("wait");
		Assert.True(ui.lockOverlay.activeSelf);
		Assert.Equal("wait", ui.lockText.text);
		ui.UnlockEverything();
		Assert.False(ui.lockOverlay.activeSelf);

		// The flag is set before AdsRemoved is called.
		Information.Instance.IsAdsRemoved = true;
		ui.AdsRemoved();
		Assert.False(ui.adsFrameGameObject.activeSelf);
		Assert.Equal(0, ui.commonUIScaler.myRectTransform.anchoredPosition.y);
	}

	[Fact]
	public void TheMessageBoxFormatsItsTextAndHidesBeforeEachAnswer() {
		Play.Boot(() => Information.Instance.SetGender(false));
		MessageBox box = UI.Instance.messageBox;
		bool done = false;
		// The callback sets done only if the box is already inactive, so the assert proves the box
		// hides before the callback runs. The amount in the array lands in the message text.
		box.ShowMessage(Messages.BuyConfirm, () => done = !box.IsActive, new[] { "1,500" });
		Assert.Equal("آبجی این موتور رو 1,500 سکه می‌خری؟", box.messageText.text);
		Assert.True(box.okButtonGameObject.activeSelf);
		Assert.False(box.yesButtonGameObject.activeSelf);
		box.OKButton_Click();
		Assert.True(done);
		// A null callback is accepted, and the argument is inserted verbatim, asterisk included.
		box.ShowMessage(Messages.LoginDone, null, new[] { "Ali*" });
		Assert.Equal("خوش اومدی Ali*", box.messageText.text);

		string answer = "";
		box.Ask(Messages.DiscardChanges, () => answer = "yes", () => answer = "no");
		// Ask shows the yes and no buttons and hides OK.
		Assert.True(box.noButtonGameObject.activeSelf);
		Assert.False(box.okButtonGameObject.activeSelf);
		box.NoButton_Click();
		Assert.Equal("no", answer);
		box.Ask(Messages.DiscardChanges, () => answer = "yes", () => answer = "no");
		box.YesButton_Click();
		Assert.Equal("yes", answer);
		Assert.False(box.IsActive);
	}

	[Fact]
	public void TheBlackScreenCallsEachCallbackOnceAfterItsOwnWait() {
		Play.Boot();
		BlackScreen black = UI.Instance.blackScreen;
		int first = 0, second = 0;
		black.Activate(() => first++);
		// Activate turns the animator's on flag and the mascots on, and its callback waits.
		Assert.True(black.myAnimator.GetBool("on"));
		Assert.True(black.mascots.activeSelf);
		Play.Wait(0.25f);
		black.Deactivate(() => second++);
		Assert.False(black.myAnimator.GetBool("on"));
		Assert.False(black.mascots.activeSelf);
		// By 0.55 s the first callback has run once. The second, started at 0.25 s, has not run
		// yet.
		Play.Wait(0.3f);
		Assert.Equal(1, first);
		Assert.Equal(0, second);
		Play.Wait(0.3f);
		// The second callback runs by about 0.85 s, and neither callback has run twice.
		Assert.Equal(1, second);
		Assert.Equal(1, first);
	}

	[Fact]
	public void TheLoadingMascotHighlightsEachImageInTurn() {
		Play.Boot();
		LoadingMascot mascot = UI.Instance.blackScreen.mascots.GetComponent<LoadingMascot>();
		mascot.images[1].color = Color.red;
		UI.Instance.blackScreen.Activate();
		// Activate resets every image to allColor, overriding the red set just before.
		Assert.Equal(mascot.allColor, mascot.images[1].color);
		Host.Frame(0.15f);
		// The red values trace a moving highlight. After 0.15 s, images 0 and 2 are at 0.75; 0.275
		// s later image 1 is at 0.625 and image 0 at 0.875. After another 0.675 s image 0 is at
		// 0.625 and image 2 at 0.875.
		Assert.Equal(0.75f, mascot.images[0].color.r, 3);
		Assert.Equal(0.75f, mascot.images[2].color.r, 3);
		Host.Frame(0.2f);
		Host.Frame(0.075f);
		Assert.Equal(0.625f, mascot.images[1].color.r, 3);
		Assert.Equal(0.875f, mascot.images[0].color.r, 3);
		Host.Frame(0.3f);
		Host.Frame(0.3f);
		Host.Frame(0.075f);
		Assert.Equal(0.625f, mascot.images[0].color.r, 3);
		Assert.Equal(0.875f, mascot.images[2].color.r, 3);
	}
}
