/*
 * Drives the booted game through its rewarded-video wrapper, the ad test screen and the volume
 * settings, then reads the results back from the TapsellPlus and mixer stubs.
 */
using TapsellPlusSDK;
using UnityEngine;
using Xunit;

public class AudioAdsTests {
	[Fact]
	public void ARewardedVideoReportsShowedAndAUsedUpZoneFailed() {
		Play.Boot();
		Play.Frames();
		Assert.True(VideoAds.Instance.IsAdAvailable());
		AdShowResult? result = null;
		VideoAds.Instance.ShowAd(r => result = r);
		Assert.Equal(AdShowResult.Showed, result);
		Assert.True(VideoAds.Instance.IsAdAvailable());

		// Showing the zone straight through the stub takes it out of the stub's ready set, so the
		// wrapper's next show is expected to report Failed.
		TapsellPlus.showAd("YOUR_REWARDED_ZONE_ID", z => { }, z => { }, z => { }, e => { });
		VideoAds.Instance.ShowAd(r => result = r);
		Assert.Equal(AdShowResult.Failed, result);
	}

	[Fact]
	public void TheAdTestScreenShowsAvailabilityAndLogsEachResult() {
		Play.Boot();
		Play.Load("AdTest");
		Play.Frames();
		AdPlaylTest test = Play.Find<AdPlaylTest>();
		Assert.Equal("Available", test.availableText.text);
		Assert.Equal(2, InfoSlot.Instance.myAnimator.GetInteger("state"));
		test.Button_Click();
		test.Button_Click();
		Assert.Equal("--- Showed--- Showed", test.logText.text);
	}

	[Fact]
	public void SavedVolumesReachTheMixersClampedAndMuteSilencesTheListener() {
		Play.Boot(() => {
			PlayerPrefs.SetFloat("motmusicV", 0.5f);
			PlayerPrefs.SetInt("mute", 1);
		});
		VolumeSettings volume = VolumeSettings.Instance;
		float value;
		volume.masterMixer.GetFloat("musicVol", out value);
		// The asserted numbers fit a linear map of a 0..1 level onto -80..0: the saved 0.5 gives
		// -40, the unset dialog level gives 0, and a level clamped to 0 gives -80.
		Assert.Equal(-40, value);
		volume.sfxMixer.GetFloat("dialogVol", out value);
		Assert.Equal(0, value);
		Assert.Equal(0, AudioListener.volume);

		volume.OtherSFXVolume = -2;
		Assert.Equal(0, volume.OtherSFXVolume);
		volume.sfxMixer.GetFloat("otherVol", out value);
		Assert.Equal(-80, value);
		volume.Mute = false;
		Assert.Equal(1, AudioListener.volume);
	}
}
