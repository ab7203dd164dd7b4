/*
 * The start screen and the garage, played through the host's scenes, and the rules under them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests {
	/// <summary>
	/// Open builds the Start scene and runs its first frame, so the saved balance and record are
	/// read in, RecordCars (never set here) is expected to have been written with a default, and
	/// the stub's ads report ready only once something has called UnityAdsHelper.Initialize.
	/// </summary>
	[Fact]
	public void OpeningLoadsProgressAndInitialisesAds() {
		Play.Fresh();
		PlayerPrefs.SetInt("Balance", 700);
		PlayerPrefs.SetFloat("RecordDistance", 1.5f);
		Program.Open();
		Assert.Equal(700, CommonData.Balance);
		Assert.Equal(1.5f, CommonData.RecordDistance);
		Assert.True(PlayerPrefs.HasKey("RecordCars"));
		Assert.True(UnityAdsHelper.IsReady());
	}

	[Fact]
	public void ScreensLeadToEachOtherAndTheRaceKeepsTheCar() {
		Play.Fresh();
		PlayerPrefs.SetInt("Car3", 1);
		Program.Open();
		// Each Run invokes the method and then one frame, and LoadLevel takes effect at that
		// frame's end, so the scene has already changed when Run returns.
		Program.Run("LoadGarageScene");
		Program.Run("LoadStartScene");
		Assert.Equal("Start", Engine.scene);
		Program.Run("LoadGarageScene");
		// Three Rights from car 0 reach car 3, owned through Car3 = 1; LoadTraceScene is a listed
		// button, so Run refuses it unless ButtonNext is active and interactable.
		Program.Run("Right");
		Program.Run("Right");
		Program.Run("Right");
		Program.Run("LoadTraceScene");
		Assert.Equal("Trace", Engine.scene);
		Assert.Equal(3, PlayerPrefs.GetInt("SelectedCar"));
	}

	[Fact]
	public void GarageOpensOnTheSavedCar() {
		Play.Fresh();
		PlayerPrefs.SetInt("SelectedCar", 2);
		PlayerPrefs.SetInt("Car2", 1);
		PlayerPrefs.SetInt("Balance", 300);
		PlayerPrefs.SetInt("RecordCars", 7);
		PlayerPrefs.SetFloat("RecordDistance", 2.5f);
		Program.Open();
		Program.Run("LoadGarageScene");
		// Car 0 is expected to count as bought without a saved key, so isCarBought comes out true
		// for cars 0 and 2 only.
		Assert.Equal(new[] { 2 }, Play.ShownCars());
		Assert.Equal("300 7 2.5", Play.Text("TextBalance") + " " + Play.Text("TextCars") + " " + Play.Text("TextDistance"));
		// 0.42 and 0.53 are car 2's bars; BrowsingShowsEachCarWithItsPriceAndBars expects the same
		// values when car 2 is reached by browsing.
		Assert.Equal(0.42f, Play.Find("ProgressSpeed").GetComponent<Image>().fillAmount);
		Assert.Equal(0.53f, Play.Find("ProgressControll").GetComponent<Image>().fillAmount);
		Assert.Equal(new[] { true, false, true, false, false }, GarageData.isCarBought);
	}

	[Fact]
	public void BrowsingShowsEachCarWithItsPriceAndBars() {
		Play.Fresh();
		Program.Open();
		Program.Run("LoadGarageScene");
		Program.Run("Right");
		Program.Run("Right");
		Assert.Equal(new[] { 2 }, Play.ShownCars());
		// An unbought car shows its price and the Buy button and leaves ButtonNext uninteractable,
		// while owned car 0 shows an empty price.
		Assert.Equal("12000", Play.Text("TextPrice"));
		Assert.True(Play.Find("ButtonBuy").activeSelf);
		Assert.False(Play.Find("ButtonNext").GetComponent<Button>().interactable);
		Assert.Equal(0.42f, Play.Find("ProgressSpeed").GetComponent<Image>().fillAmount);
		Assert.Equal(0.53f, Play.Find("ProgressControll").GetComponent<Image>().fillAmount);
		Program.Run("Left");
		Program.Run("Left");
		Assert.Equal("", Play.Text("TextPrice"));
		Assert.False(Play.Find("ButtonBuy").activeSelf);
		Assert.True(Play.Find("ButtonNext").GetComponent<Button>().interactable);
	}

	[Fact]
	public void TheEndsOfTheRowHold() {
		Play.Fresh();
		Program.Open();
		Program.Run("LoadGarageScene");
		// Left at car 0, and a fifth Right at car 4, leave the shown car where it is.
		Program.Run("Left");
		Assert.Equal(new[] { 0 }, Play.ShownCars());
		for (int i = 0; i < 5; i++) {
			Program.Run("Right");
		}
		Assert.Equal(new[] { 4 }, Play.ShownCars());
		Assert.Equal("30000", Play.Text("TextPrice"));
	}

	[Fact]
	public void BuyingTakesThePriceAndOwnsTheCar() {
		Play.Fresh();
		PlayerPrefs.SetInt("Balance", 6000);
		Program.Open();
		Program.Run("LoadGarageScene");
		Program.Run("Right");
		Program.Run("Buy");
		// 6000 − 900 means car 1 costs 5100, and the new balance is both shown and saved by the
		// same command.
		Assert.Equal("900", Play.Text("TextBalance"));
		Assert.Equal(900, PlayerPrefs.GetInt("Balance"));
		Assert.Equal(1, PlayerPrefs.GetInt("Car1"));
		Assert.True(GarageData.isCarBought[1]);
		Assert.False(Play.Find("ButtonBuy").activeSelf);
		Assert.True(Play.Find("ButtonNext").GetComponent<Button>().interactable);
	}

	[Fact]
	public void TooFewCoinsChangeNothing() {
		Play.Fresh();
		PlayerPrefs.SetInt("Balance", 7400);
		Program.Open();
		Program.Run("LoadGarageScene");
		Program.Run("Right");
		Program.Run("Right");
		Program.Run("Right");
		// Car 3 costs more than 7400, so Buy leaves the balance, the Car3 key and the Buy button
		// unchanged.
		Program.Run("Buy");
		Assert.Equal(7400, PlayerPrefs.GetInt("Balance"));
		Assert.Equal(0, PlayerPrefs.GetInt("Car3"));
		Assert.False(GarageData.isCarBought[3]);
		Assert.True(Play.Find("ButtonBuy").activeSelf);
	}

	[Fact]
	public void AVideoPays1000Coins() {
		Play.Fresh();
		Program.Open();
		Program.Run("LoadGarageScene");
		// The stub's ShowAd reports Finished at once, so onVideoFinished pays 0 + 1000 within this
		// one command.
		Program.Run("Reclama");
		Assert.Equal("1000", Play.Text("TextBalance"));
		Assert.Equal(1000, PlayerPrefs.GetInt("Balance"));
	}

	[Fact]
	public void NoVideoIsPaidForBeforeAdsAreInitialised() {
		Play.Fresh();
		Program.Open();
		// Open had initialised ads; clearing the stub's settings makes IsReady false, so no video
		// is shown and nothing is paid.
		UnityAdsHelper.settings = null;
		Program.Run("LoadGarageScene");
		Program.Run("Reclama");
		Assert.Equal(0, CommonData.Balance);
	}
}
