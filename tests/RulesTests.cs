/*
 * The rules that need no scene: saved values by type, first-run seeding, and the ad plug-in's
 * factory.
 */
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;
using Xunit;

/// <summary>
/// Unit tests that call PlayerPrefsHelper, CommonData and GoogleMobileAdsClientFactory directly,
/// and check results both through the helper and through PlayerPrefs itself. Each storage test
/// begins with Play.Fresh(), and the ad test writes callback names into one string so their order
/// and count can be asserted together.
/// </summary>
public class RulesTests {
	[Fact]
	public void SavedValuesKeepTheirTypeAndAreRemoved() {
		Play.Fresh();
		PlayerPrefsHelper.Save("int", 3);
		PlayerPrefsHelper.Save("float", 1.5f);
		PlayerPrefsHelper.Save("string", "x");
		Assert.Equal(3, PlayerPrefsHelper.Load("int", typeof(int)));
		Assert.Equal(1.5f, PlayerPrefsHelper.Load("float", typeof(float)));
		Assert.Equal("x", PlayerPrefsHelper.Load("string", typeof(string)));
		Assert.True(PlayerPrefsHelper.Remove("int"));
		Assert.False(PlayerPrefs.HasKey("int"));
		Assert.True(PlayerPrefsHelper.RemoveAll());
		Assert.False(PlayerPrefs.HasKey("string"));
	}

	[Fact]
	public void SavedValuesRefuseOtherTypesAndMissingKeys() {
		Play.Fresh();
		// Save is expected to throw for a double, and the next line checks that nothing was
		// written under that key.
		Assert.Throws<PlayerPrefsException>(() => PlayerPrefsHelper.Save("double", 1.5));
		Assert.False(PlayerPrefs.HasKey("double"));
		// Loading a key that was never saved is expected to throw.
		Assert.Throws<PlayerPrefsException>(() => PlayerPrefsHelper.Load("double", typeof(int)));
		PlayerPrefsHelper.Save("int", 3);
		// Once the key exists, asking for an unaccepted type such as long is expected to give 0
		// rather than throw.
		Assert.Equal(0, PlayerPrefsHelper.Load("int", typeof(long)));
	}

	[Fact]
	public void FirstRunWritesZeroForEachMissingKey() {
		Play.Fresh();
		// The fields are set to non-zero values first so the last assertion can tell that
		// Initialization changed them.
		CommonData.Balance = CommonData.RecordCars = 5;
		CommonData.RecordDistance = 5;
		CommonData.Initialization();
		foreach (string key in new[] { "Balance", "Record", "RecordCars", "SelectedCar" }) {
			Assert.Equal(0, PlayerPrefsHelper.Load(key, typeof(int)));
		}
		Assert.Equal(0f, PlayerPrefsHelper.Load("RecordDistance", typeof(float)));
		Assert.Equal(0, CommonData.Balance + CommonData.RecordCars + CommonData.RecordDistance);
	}

	[Fact]
	public void AdClientsReportToTheCallersListener() {
		Listener listener = new Listener();
		GoogleMobileAdsClientFactory.GetGoogleMobileAdsBannerClient(listener).LoadAd(new AdRequest());
		IGoogleMobileAdsInterstitialClient interstitial = GoogleMobileAdsClientFactory.GetGoogleMobileAdsInterstitialClient(listener);
		interstitial.LoadAd(new AdRequest());
		Assert.True(interstitial.IsLoaded());
		interstitial.ShowInterstitial();
		// The banner and the interstitial share one listener, so the two loads come first and the
		// single show adds one open.
		Assert.Equal("loaded loaded opened ", listener.events);
	}

	private class Listener : IAdListener {
		public string events = "";

		public void FireAdLoaded() {
			events += "loaded ";
		}

		public void FireAdOpened() {
			events += "opened ";
		}

		/// <summary>
		/// These callbacks do nothing, so only load and open events reach the string.
		/// </summary>
		public void FireAdFailedToLoad(string message) { }
		public void FireAdClosing() { }
		public void FireAdClosed() { }
		public void FireAdLeftApplication() { }
	}
}
