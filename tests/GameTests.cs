using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the game does, played through example/'s scene and commands from a freshly
// loaded scene with PlayerPrefs cleared and view 0 chosen.
public class GameTests {
	static readonly StringWriter firstRun = new StringWriter();
	readonly StringWriter log = new StringWriter();

	static GameTests() {
		Console.SetOut(firstRun);
		Game.Start();
	}

	public GameTests() {
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		Game.Start();
		Game.Run("choose 0");
	}

	static GameLogicManager logic { get { return GameLogicManager.Instance; } }
	static GameObjectManager manage { get { return GameObjectManager.Instance; } }
	static Rigidbody body { get { return Game.bird.GetComponent<Rigidbody>(); } }
	static float height { get { return Game.bird.transform.position.y; } }

	int Count(string text) { return Regex.Matches(log.ToString(), Regex.Escape(text)).Count; }

	// Plays as a player would: taps whenever the bird falls below the gap ahead, plus above.
	static void Fly(Func<bool> until, float above = 0) {
		Game.Run("tap");
		for (int frame = 0; frame < 1500 && !until(); frame++)
			Game.Run(height < Game.Gap() + above && body.velocity.y < -1.5f && frame % 2 == 0 ? "tap" : "wait 1");
	}

	static void WaitForOver(int slide = 31) {
		for (int frame = 0; frame < 600 && !manage.overObj.activeSelf; frame++) Game.Run("wait 1");
		Game.Run("wait " + slide);
	}

	void Expect(string text, Action act) {
		log.GetStringBuilder().Clear();
		act();
		Assert.Contains(text, log.ToString());
	}

	[Fact]
	public void LaunchShowsTheSavedViewSpawnsTubesAndHovers() {
		Assert.Contains("request banner", firstRun.ToString());
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(10, manage.tubeContain.childCount);
		Assert.Same(manage.tubeContain.GetChild(9), manage.lastTube);
		Expect("open https://example.com/game", () => Game.Run("install"));
		Game.Run("wait 28");
		float top = height;
		Game.Run("wait 15");
		Assert.True(top > 0.09f && height < top);

		PlayerPrefs.SetInt("INDEX", 2);
		Game.Start();
		Assert.Equal(new[] { false, false, true }, manage.lstCamera.Select(c => c.activeSelf));
		Assert.Same(manage.lstCamera[2], manage.camera);
		Assert.True(!manage.lstButton[0].gameObject.activeSelf && logic.isChoose);
	}

	[Fact]
	public void ChoosingAViewShowsItsCameraAndFadesTheButtons() {
		Game.Run("back");
		Game.Run("choose 1");
		Assert.Equal(1, PlayerPrefs.GetInt("INDEX") * PlayerPrefs.GetInt("SHOWCHOOSE"));
		Assert.Equal(new[] { false, true, false }, manage.lstCamera.Select(c => c.activeSelf));
		Assert.Same(manage.lstCamera[1], manage.camera);
		Assert.True(manage.lastCloud.transform.parent.gameObject.activeSelf && logic.isChoose);
		Assert.All(manage.lstButton, b => Assert.True(b.alpha == 0 && !b.GetComponent<Button>().enabled));
		Game.Run("wait 29");
		Assert.All(manage.lstButton, b => Assert.False(b.gameObject.activeSelf));
		Game.Run("back");
		Game.Run("choose 2");
		Assert.False(manage.lastCloud.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void BackReloadsTheSceneToChooseAgain() {
		var before = logic;
		Game.Run("back");
		Assert.Equal(0, PlayerPrefs.GetInt("SHOWCHOOSE"));
		Assert.NotSame(before, logic);
		Assert.True(manage.lstButton[0].gameObject.activeSelf && !logic.isChoose);
	}

	[Fact]
	public void FirstTapEndsTheHoverAndStartsTheGame() {
		Game.Run("tap");
		Assert.True(logic.isStartGame && body.useGravity && manage.beginObj.GetComponent<Animator>().enabled);
		Assert.False(Game.bird.GetComponent<iTween>().enabled);
		Assert.Equal(1, Count("sound: jump"));
		Game.Run("wait 1");
		Assert.True(body.velocity.y > 3);
	}

	[Fact]
	public void EachTapFlapsAndTheBirdTiltsWithItsFall() {
		Game.Run("tap");
		Game.Run("wait 60");
		float falling = body.velocity.y;
		Assert.Equal(Quaternion.Euler(new Vector3(Mathf.Clamp(falling * 4.5f, -90, 20), 0, 0)), Game.bird.transform.rotation);
		Game.Run("tap");
		Game.Run("wait 1");
		Assert.True(falling < -2 && body.velocity.y > falling + 3);
	}

	[Fact]
	public void TapsBeforeTheChoiceAtTheTopAndAfterTheEndDoNotCount() {
		Game.Run("back");
		Game.Run("tap");
		Assert.False(logic.isStartGame);
		Game.Run("choose 0");
		for (int frame = 0; frame < 60 && height < 1.8f; frame++) Game.Run("tap");
		int flaps = Count("sound: jump");
		Game.Run("tap");
		Assert.Equal(1.8f, height);
		Game.Run("wait 400");
		Game.Run("tap");
		Assert.True(logic.IsEndGame && height >= -1.5f);
		Assert.Equal(flaps, Count("sound: jump"));
	}

	[Fact]
	public void TubesLandAndCloudsScrollOnlyWhileTheGameRuns() {
		var tube = manage.tubeContain.GetChild(0);
		var land = ((LandHandler)UnityEngine.Object.FindObjectOfType(typeof(LandHandler))).transform;
		var cloud = manage.lastCloud.transform.parent.GetChild(0);
		Game.Run("wait 10");
		Assert.Equal(0, tube.localPosition.z);
		Game.Run("tap");
		Game.Run("wait 1");
		Assert.True(tube.localPosition.z > 0 && land.localPosition.z > 0 && cloud.localPosition.z > 10);

		tube.localPosition = new Vector3(0, 0, 5);
		land.localPosition = new Vector3(0, land.localPosition.y, 1.29f);
		cloud.localPosition = new Vector3(0, 0, 20);
		Game.Run("wait 1");
		Assert.Same(tube, manage.lastTube);
		Assert.True(tube.localPosition.z < -8 && tube.localPosition.y >= -0.2f && tube.localPosition.y <= 0.7f);
		Assert.Equal(0, land.localPosition.z);
		Assert.Same(cloud.gameObject, manage.lastCloud);
		Assert.True(cloud.localPosition.z < -15);

		Game.Run("wait 300");
		float z = tube.localPosition.z;
		Game.Run("wait 10");
		Assert.Equal(z, tube.localPosition.z);
	}

	[Fact]
	public void PassingAGapScores() {
		Fly(() => logic.Score > 0);
		Assert.Equal("1", manage.lblScore.text);
		Assert.Equal(1, Count("sound: score"));
	}

	[Fact]
	public void CrashingIntoATubeEndsTheGameOnce() {
		Fly(() => logic.IsEndGame, 0.8f);
		Assert.Equal(Quaternion.Euler(new Vector3(-90, 0, 0)), Game.bird.transform.rotation);
		Assert.True(Physics.gravity.y == -20 && manage.camera.GetComponent<Animator>().enabled && manage.overAnimation.activeSelf);
		Assert.False(manage.beginObj.activeSelf || manage.playObj.activeSelf);
		Assert.Single(Enumerable.Range(0, 10).Select(manage.tubeContain.GetChild),
			t => Enumerable.Range(0, t.childCount).All(i => !t.GetChild(i).GetComponent<BoxCollider>().enabled));
		WaitForOver();
		Assert.Equal(1, Count("show interstitial"));
		Expect("open https://example.com/game", () => Game.Run("install"));
	}

	[Fact]
	public void LandingStopsTheBirdAndShowsTheOverPanelLater() {
		Game.Run("tap");
		for (int frame = 0; frame < 300 && !body.isKinematic; frame++) Game.Run("wait 1");
		float ground = height;
		Assert.True(logic.IsEndGame);
		Assert.Equal(1, Count("sound: deal"));
		Game.Run("wait 17");
		Assert.False(manage.overObj.activeSelf);
		Game.Run("wait 1");
		Assert.True(manage.overObj.activeSelf && height == ground);
	}

	[Fact]
	public void OverPanelSlidesInAndSavesANewBest() {
		Fly(() => logic.Score > 0);
		WaitForOver(15);
		Assert.False(Game.over.imgIcon.gameObject.activeSelf);
		Game.Run("wait 15");
		Assert.Equal(0, Game.over.transform.localPosition.y, 4);
		Assert.Equal("1 0", Game.over.lblScore.text + " " + Game.over.lblBest.text);
		Assert.True(Game.over.imgIcon.gameObject.activeSelf && Game.over.imgNew.gameObject.activeSelf);
		Assert.Same(Game.over.iconGold, Game.over.imgIcon.sprite);
		Assert.Equal(1, PlayerPrefs.GetInt("BEST"));
	}

	[Fact]
	public void ALowerScoreKeepsTheBestAndPlayAgainKeepsTheAds() {
		PlayerPrefs.SetInt("BEST", 3);
		var ads = GoogleAdsHandler.Instance;
		var before = logic;
		Game.Run("tap");
		WaitForOver();
		Assert.Equal("3", Game.over.lblBest.text);
		Assert.False(Game.over.imgIcon.gameObject.activeSelf || Game.over.imgNew.gameObject.activeSelf);
		Game.Run("play");
		Assert.NotSame(before, logic);
		Assert.Equal("0", manage.lblScore.text);
		Assert.Equal(3, PlayerPrefs.GetInt("BEST"));
		Assert.Same(ads, GoogleAdsHandler.Instance);
		Assert.Equal(0, Count("request banner"));
	}

	[Fact]
	public void RateOpensTheStorePageWhenTheNetworkIsUp() {
		Game.Run("tap");
		WaitForOver();
		Expect(NetworkInterface.GetIsNetworkAvailable() ? "open market://details?id=com.example.tapfly" : "no network", () => Game.Run("rate"));
	}

	[Fact]
	public void OverPanelOffersFiveDifferentGames() {
		Game.Run("tap");
		WaitForOver();
		log.GetStringBuilder().Clear();
		for (int i = 0; i < 5; i++) Game.Run("more " + i);
		var opened = Regex.Matches(log.ToString(), "open (\\S+)").Select(m => m.Groups[1].Value).ToList();
		Assert.Equal(5, opened.Distinct().Count());
		Assert.Equal(opened, Game.moreGames.Select(b => b.transform.GetChild(0).GetComponent<Image>().sprite.name));
	}

	[Fact]
	public void AdsLoadShowAndReachTheirHandlers() {
		var ads = GoogleAdsHandler.Instance;
		Expect("HandleAdLoaded", ads.InitBanner);
		Expect("ad: SmartBanner banner shown at the Bottom", ads.ShowBanner);
		Expect("ad: banner hidden", ads.HideBanner);
		Expect("HandleInterstitialLoaded", ads.RequestIntersAds);
		Expect("HandleInterstitialOpened", ads.ShowIntersAds);
		Expect("Interstitial is not ready yet.", ads.ShowIntersAds);
		foreach (var (field, handler) in new[] { ("banner", "HandleAd"), ("interstitial", "HandleInterstitial") }) {
			var ad = (Ad)typeof(GoogleAdsHandler).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ads);
			Expect(handler + "Opened", () => ad.AdOpened(ad, EventArgs.Empty));
			Expect(handler + "Closing", () => ad.AdClosing(ad, EventArgs.Empty));
			Expect(handler + "Closed", () => ad.AdClosed(ad, EventArgs.Empty));
			Expect(handler + "LeftApplication", () => ad.AdLeftApplication(ad, EventArgs.Empty));
			Expect("event received with message: no fill", () => ad.AdFailedToLoad(ad, new AdFailedToLoadEventArgs { Message = "no fill" }));
		}
	}

	[Fact]
	public void SoundPlaysTheClipOfItsTypeAtTheVolume() {
		Expect("sound: deal", () => SoundManager.Instance.PlaySound(SoundType.deal, 0.4f));
		Assert.Equal(0.4f, SoundManager.Instance.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void MenuButtonsLoadScenesOneToThree() {
		var menu = new GameObject().AddComponent<Manager>();
		Expect("scene 1 is not in the build", menu.OnFacebookClick);
		Expect("scene 2 is not in the build", menu.OnAdmodClick);
		Expect("scene 3 is not in the build", menu.OnRateClick);
	}

	class Manual : ManualSingletonMono<Manual> { }

	class Plain { }

	[Fact]
	public void SingletonsFindCreateAndForgetTheirInstance() {
		var before = logic;
		Game.Start();
		Assert.NotSame(before, logic);
		Assert.Equal("GameLogicManager", logic.name);
		Assert.False(SingletonMono<BushHandler>.IsInstanceValid());
		Assert.Equal("[@BushHandler]", SingletonMono<BushHandler>.Instance.name);
		Assert.True(SingletonMono<BushHandler>.IsInstanceValid());

		var first = new GameObject().AddComponent<Manual>();
		var second = new GameObject().AddComponent<Manual>();
		UnityEngine.Object.Destroy(second.gameObject);
		Assert.Same(first, Manual.Instance);
		UnityEngine.Object.Destroy(first.gameObject);
		Assert.Null(Manual.Instance);
		Assert.NotNull(Singleton<Plain>.Instance);
		Assert.Same(Singleton<Plain>.Instance, Singleton<Plain>.Instance);
	}
}
