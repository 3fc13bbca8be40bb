// One test for each job in the game, played through the start's own scenes and commands, then the
// rules the jobs rest on. The scripts share static state, so the tests run one at a time and each
// starts from a clean state.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CompleteProject;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
	/// <summary>
	/// Private static fields are reached by reflection with these flags so the constructor can
	/// reset state the scripts never expose.
	/// </summary>
	const BindingFlags Hidden = BindingFlags.Static | BindingFlags.NonPublic;
	/// <summary>
	/// Everything the scripts print through Console lands here for the whole test and is never
	/// cleared, so Count and Assert.Contains see the running total since the constructor.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test and undoes what an
	/// earlier one left behind. PlayerPrefs.DeleteAll makes every GetInt read 0. timeScale goes
	/// back to 1 because pausing sets it to 0. The Linux platform makes Restore report that it is
	/// not supported until a test switches platform. The Purchaser fields are nulled so no test
	/// sees a store controller from an earlier one.
	/// </summary>
	public GameTests()
	{
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Advertisement.isInitialized = false;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Game.testingLevel = 0;
		lastCheckPointScript.positionVar = default(Vector3);
		lastCheckPointScript.rotationVar = default(Quaternion);
		// The private respawn counter is set back to 0 so the every-third-revive counting starts
		// fresh in each test.
		typeof(CompleteFailScript).GetField("respawn", Hidden).SetValue(null, 0);
		typeof(Purchaser).GetField("m_StoreController", Hidden).SetValue(null, null);
		typeof(Purchaser).GetField("m_StoreExtensionProvider", Hidden).SetValue(null, null);
	}

	/// <summary>
	/// Puts back the original Console.Out so later output is not written into this test's disposed
	/// writer.
	/// </summary>
	public void Dispose()
	{
		Console.SetOut(console);
	}

	/// <summary>
	/// Runs the commands in order through Game.Command. The tests use click, wait with seconds,
	/// event and trigger, each followed by the name of a scene object.
	/// </summary>
	static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Game.Command(command);
		}
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so a hidden button or dialog counts as not
	/// shown.
	/// </summary>
	static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	/// <summary>
	/// Throws if the object is missing, inactive or has no Text component.
	/// </summary>
	static string TextOf(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	static int Cash
	{
		get { return PlayerPrefs.GetInt("UserCash"); }
	}

	/// <summary>
	/// Splitting on the text yields one more piece than there are matches. Output holding the text
	/// twice splits into 3 pieces, so this returns 2.
	/// </summary>
	int Count(string printed)
	{
		return output.ToString().Split(printed).Length - 1;
	}

	/// <summary>
	/// Cash is written before the menu scene starts so the garage reads it when it opens.
	/// </summary>
	static void Garage(int cash)
	{
		PlayerPrefs.SetInt("UserCash", cash);
		Game.Start("MainMenu");
		Do("click Play");
	}

	/// <summary>
	/// Bus 1 and the level are stored before the scene loads. Skip ends the intro and OK closes the
	/// objective, so the timer is already running when the test begins.
	/// </summary>
	static void Level(int level)
	{
		PlayerPrefs.SetInt("SelectedBus", 1);
		PlayerPrefs.SetInt("CurrentLevel", level);
		Game.Start("Gameplay");
		Do("click Skip", "click OK");
	}

	[Fact]
	public void MainMenuStartsAdsOpensStorePagesStoresTheModeAndQuits()
	{
		Game.Start("MainMenu");
		Assert.True(Advertisement.IsReady());
		Do("click Like", "click More", "click RiverMode");
		Assert.Contains("Open URL: market://details?id=", output.ToString());
		Assert.Contains("Open URL: market://search?q=", output.ToString());
		// River mode stores 2 and height mode stores 1.
		Assert.Equal(2, PlayerPrefs.GetInt("Mode"));
		Do("click HeightMode");
		Assert.Equal(1, PlayerPrefs.GetInt("Mode"));
		Do("click Exit", "click Yes");
		Assert.True(Engine.quit);
		// The menu is started again after quitting, so Play is tested on a fresh scene.
		Game.Start("MainMenu");
		Do("click Play");
		Assert.True(Shown("Garage") && !Shown("Menu"));
	}

	[Fact]
	public void GarageShowsOwnedAndForSaleBusesAndDrivesTheShownOneIn()
	{
		// Bus 1 is owned with empty PlayerPrefs, so it offers Select and Upgrade but no Buy, and
		// Left is hidden at the first bus.
		Garage(0);
		Assert.True(!Shown("Left") && Shown("Select") && Shown("Upgrade") && !Shown("Buy"));
		Assert.Equal("500", TextOf("UpgradePrice"));
		Do("click Right");
		Assert.True(Shown("locked") && Shown("Buy") && Shown("Unlock") && Shown("Bus2Info") && !Shown("Bus1"));
		Assert.Equal("1000 $", TextOf("BusPrice"));
		GameObject bus = GameObject.Find("Bus2");
		Assert.NotEqual(Quaternion.identity, bus.transform.GetChild(0).rotation);
		// After one second the bus stands within 1 unit of MoveTarget and the wheels have stopped.
		Do("wait 1");
		Assert.True(Vector3.Distance(bus.transform.position, GameObject.Find("MoveTarget").transform.position) <= 1);
		Assert.False(WheelRotateScript1.isrotate);
	}

	[Fact]
	public void GaragePricesFollowTheBusNumberAndTheArrowsStopAtTheEnds()
	{
		Garage(0);
		Do("click Right", "click Right");
		// Prices are (bus number − 1) × 1000. Bus 3 shows 2000 $, and after seven more clicks bus
		// 10 shows 9000 $.
		Assert.Equal("2000 $", TextOf("BusPrice"));
		for (int bus = 4; bus <= 10; bus++)
		{
			Do("click Right");
		}
		Assert.Equal("9000 $", TextOf("BusPrice"));
		Assert.True(Shown("Bus10Info") && !Shown("Right"));
		// Right is hidden on the last bus, so it is called directly. Stepping past bus 10 leaves
		// an empty price and shows Select without the lock.
		Find<CarSelectionScript>().RightButtonClicked();
		Assert.Equal(string.Empty, TextOf("BusPrice"));
		Assert.True(Shown("Select") && !Shown("locked"));
	}

	[Fact]
	public void BuyingABusNeedsItsPriceAsksFirstAndTakesThePrice()
	{
		// 999 is one below the 1000 price of bus 2, so Buy opens the shortage dialog instead of
		// the confirmation.
		Garage(999);
		Do("click Right", "click Buy");
		Assert.True(Shown("NotEnoughCashDialog") && !Shown("BuyDialog"));
		Do("click OK");
		Assert.True(!Shown("NotEnoughCashDialog") && Shown("Buy"));
		PlayerPrefs.SetInt("UserCash", 1000);
		Do("click Buy");
		Assert.True(Shown("BuyDialog"));
		Do("click No");
		Assert.True(!Shown("BuyDialog") && Shown("Buy"));
		Assert.Equal(0, PlayerPrefs.GetInt("Bus2Status"));
		// Only Yes buys: Bus2Status becomes 1 and cash goes from 1000 to 0, both stored and shown.
		Do("click Buy", "click Yes");
		Assert.Equal(1, PlayerPrefs.GetInt("Bus2Status"));
		Assert.Equal(0, Cash);
		Assert.Equal("0", TextOf("Cash"));
		Assert.True(Shown("Select") && Shown("Upgrade"));
	}

	[Fact]
	public void UpgradeNeedsItsPriceShowsTheNewSpeedAndPersists()
	{
		// 499 is one below the 500 upgrade price, so the speed stays at 80 Km/h.
		Garage(499);
		Do("click Upgrade");
		Assert.True(Shown("NotEnoughUpgradeCashDialog"));
		Assert.Equal("80 Km/h", TextOf("Speed"));
		Do("click OK");
		PlayerPrefs.SetInt("UserCash", 500);
		// With exactly 500 the speed becomes 110 Km/h, cash drops to 0 and Upgrade hides.
		// Reopening the garage shows the same, so both are read back from PlayerPrefs.
		Do("click Upgrade");
		Assert.Equal("110 Km/h", TextOf("Speed"));
		Assert.Equal(0, Cash);
		Assert.False(Shown("Upgrade"));
		Garage(0);
		Assert.Equal("110 Km/h", TextOf("Speed"));
		Assert.False(Shown("Upgrade"));
	}

	[Fact]
	public void GarageVideoShowsWhileAnAdIsReadyAndPays500()
	{
		Garage(100);
		// A watched video adds 500, so 100 becomes 600.
		Do("click Video");
		Assert.Equal(600, Cash);
		Assert.Equal("600", TextOf("Cash"));
		// Once ads stop being ready, one short wait is enough to hide Video, so the button follows
		// ad readiness frame by frame.
		Advertisement.isInitialized = false;
		Do("wait 0.02");
		Assert.False(Shown("Video"));
	}

	[Fact]
	public void UnlockAllStaysLockedUnpaidAndUnlocksEveryBusOncePaid()
	{
		Garage(0);
		// None of these purchases can complete here. Each failure is printed and bus 2 stays
		// locked.
		Do("click Right", "click Unlock", "click BuyConsumable", "click BuySubscription", "click Restore");
		Assert.Contains("OnInitialized: PASS", output.ToString());
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'com.example.extreme.car.stunts.unlockall'", output.ToString());
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'consumable'", output.ToString());
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'com.unity3d.subscription.original'", output.ToString());
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform", output.ToString());
		Assert.True(Shown("locked") && PlayerPrefs.GetInt("Bus2Status") == 0);
		// On iPhone, restoring continues instead of failing.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Do("click Restore");
		Assert.Contains("RestorePurchases continuing: True", output.ToString());
		// Passing the unlock-all product straight to ProcessPurchase marks buses 2 to 10 as owned
		// and sets InAppDone.
		Product unlockAll = new Product { definition = new ProductDefinition { id = Purchaser.kProductIDNonConsumable } };
		Find<Purchaser>().ProcessPurchase(new PurchaseEventArgs { purchasedProduct = unlockAll });
		for (int bus = 2; bus <= 10; bus++)
		{
			Assert.Equal(1, PlayerPrefs.GetInt("Bus" + bus + "Status"));
		}
		Assert.Equal(1, PlayerPrefs.GetInt("InAppDone"));
		Assert.False(Shown("locked") || Shown("Unlock"));
	}

	[Fact]
	public void SelectStoresAnOwnedBusAndRunsTheBuyFlowForOneForSale()
	{
		// Bus 2 is owned beforehand but bus 3 is not. Select on bus 3 with no cash opens the
		// shortage dialog and stays in the garage.
		PlayerPrefs.SetInt("Bus2Status", 1);
		Garage(0);
		Do("click Right", "click Right", "click Select");
		Assert.True(Shown("NotEnoughCashDialog") && Shown("Garage"));
		Do("click OK", "click Left", "click Select");
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedBus"));
		Assert.True(Shown("LevelSelection") && !Shown("Garage"));
	}

	[Fact]
	public void LevelSelectionOpensOnlyUnlockedLevelsAndLoadsGameplay()
	{
		// A totalLevels of 3 opens levels 1 to 3. Clicking the locked level 4 leaves CurrentLevel
		// unset at 0.
		PlayerPrefs.SetInt("totalLevels", 3);
		Garage(0);
		Do("click Select", "click Level4");
		Assert.True(Shown("Lock4") && !Shown("Lock3"));
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
		Do("click Level3");
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.True(GameObject.Find("Loading").GetComponent<Image>().enabled);
		// After 1.2 seconds the loading has finished, an interstitial has been shown and the
		// chosen level is playing.
		Do("wait 1.2");
		Assert.Contains("Audience Network: showing interstitial", output.ToString());
		Assert.Equal("LEVEL 3", TextOf("LevelText"));
	}

	[Fact]
	public void LevelStartPutsTheSelectedBusOnTheSpawnPointWithTheCameraOnIt()
	{
		// Level 2 with bus 3: only that level's objects and bus 3 are active, and Player is placed
		// on Spawn2.
		PlayerPrefs.SetInt("SelectedBus", 3);
		PlayerPrefs.SetInt("CurrentLevel", 2);
		Game.Start("Gameplay");
		Assert.True(Shown("Env(Clone)") && Shown("level2(Clone)") && Shown("Level2") && !Shown("Level1"));
		GameObject bus = GameObject.Find("Bus3");
		Assert.Same(bus, Find<SceneManagerG>().activeCar);
		Assert.False(Shown("Bus1") || Shown("Bus2"));
		Assert.Equal(GameObject.Find("Spawn2").transform.position, GameObject.Find("Player").transform.position);
		Assert.Same(bus.GetComponent<RCC_CarControllerV3>(), Find<RCC_Camera>().playerCar);
		Do("wait 0.02");
		Transform camera = GameObject.Find("Camera").transform;
		Vector3 way = bus.transform.position - camera.position;
		// After one frame the camera's forward vector matches the unit direction to the bus within
		// 0.001, so the camera is aimed at it.
		Assert.True(Vector3.Distance(camera.rotation * Vector3.forward, way * (1 / way.magnitude)) < 0.001f);
	}

	[Fact]
	public void TestModePlaysItsLevelAndALevelPastTenStartsLevelOne()
	{
		// The test level overrides the stored one and is written back as CurrentLevel.
		Game.testingLevel = 4;
		Game.Start("Gameplay");
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal("LEVEL 4", TextOf("LevelText"));
		// No bus selected yet: bus 1 drives and the camera looks at it.
		Transform bus = GameObject.Find("Bus1").transform;
		Assert.Same(bus.GetComponent<RCC_CarControllerV3>(), Find<RCC_Camera>().playerCar);
		Assert.Same(bus, Find<LookAtScript>().Target);
		Game.testingLevel = 0;
		// A stored level of 11 is past the last level, so gameplay starts level 1 and stores 1.
		PlayerPrefs.SetInt("CurrentLevel", 11);
		Game.Start("Gameplay");
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal("LEVEL 1", TextOf("LevelText"));
	}

	[Fact]
	public void IntroEndsBySkipOrItsEventAndOkStartsTheTimer()
	{
		PlayerPrefs.SetInt("SelectedBus", 1);
		Game.Start("Gameplay");
		Assert.False(Shown("Pause"));
		Do("event IntroCamera");
		Assert.True(Shown("Objective") && !Shown("IntroCamera") && !Shown("Skip"));
		Game.Start("Gameplay");
		Do("click Skip");
		Assert.True(Shown("Objective") && !Shown("IntroCamera") && !Shown("Skip"));
		Do("click OK", "wait 1");
		Assert.True(Shown("Pause") && !Shown("Objective"));
		// The timer shows 1 : 14 at the start, as the pause test confirms. One second gives 1 :
		// 13, and 65 more seconds give 73 − 65 = 8, shown as 0 : 08.
		Assert.Equal("1 : 13", TextOf("Timer"));
		Do("wait 65");
		Assert.Equal("0 : 08", TextOf("Timer"));
	}

	[Fact]
	public void PauseFreezesTheLevelUntilResumeAndItsButtonsLeaveIt()
	{
		Level(1);
		// With timeScale 0, two seconds pass without the timer leaving 1 : 14.
		Do("click Pause", "wait 2");
		Assert.True(Shown("PauseDialog") && !Shown("Pause"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("1 : 14", TextOf("Timer"));
		Do("click Resume", "wait 1");
		Assert.True(Shown("Pause") && !Shown("PauseDialog"));
		Assert.Equal("1 : 13", TextOf("Timer"));
		// Restart sets timeScale back to 1 and replays the intro camera.
		Do("click Pause", "click Restart");
		Assert.True(Shown("IntroCamera"));
		Assert.Equal(1, Time.timeScale);
		Do("click Skip", "click OK", "click Pause", "click Home");
		Assert.True(Shown("Menu"));
	}

	[Fact]
	public void CheckpointStoresTheCarPoseAndLightsTheNextOne()
	{
		Level(2);
		GameObject bus = Find<SceneManagerG>().activeCar;
		// A 30° turn makes the stored rotation differ from identity, so the test proves the pose
		// was copied.
		bus.transform.rotation = Quaternion.Euler(0, 30, 0);
		Do("trigger Checkpoint1");
		Assert.True(GameObject.Find("Checkpoint1").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(bus.transform.localPosition, lastCheckPointScript.positionVar);
		Assert.Equal(bus.transform.localRotation, lastCheckPointScript.rotationVar);
		Assert.False(GameObject.Find("Checkpoint1").transform.GetChild(0).gameObject.activeSelf);
		Assert.True(Shown("Checkpoint2"));
	}

	[Fact]
	public void GoalShowsTheCompleteDialogWithItsRewardOnceAndDoubleUpPaysTwice()
	{
		PlayerPrefs.SetInt("UserCash", 100);
		Advertisement.isInitialized = true;
		Level(1);
		// The first Goal trigger takes the car from the camera and spawns the effect.
		Do("trigger Goal");
		Assert.Null(Find<RCC_Camera>().playerCar);
		Assert.True(Shown("VFX(Clone)"));
		// A second trigger still pays only once: 100 + 1000 = 1100. Because level 1 was the
		// highest reached, totalLevels rises to 2.
		Do("trigger Goal", "wait 4");
		Assert.True(Shown("CompleteDialog") && Shown("DoubleUp"));
		Assert.True(GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("1000", TextOf("Reward"));
		Assert.Equal(1100, Cash);
		Assert.Equal(2, PlayerPrefs.GetInt("totalLevels"));
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
		// Double up pays the reward again at twice its value, 1100 + 2000 = 3100, and shows 2000.
		Do("click DoubleUp");
		Assert.Equal(3100, Cash);
		Assert.Equal("2000", TextOf("Reward"));
		Do("click Next");
		Assert.Equal("LEVEL 2", TextOf("LevelText"));
	}

	[Fact]
	public void ReplayingALowerLevelDoesNotRaiseTotalLevelsAndNoAdHidesDoubleUp()
	{
		// Finishing level 1 when 3 levels are already open leaves totalLevels at 3. No ad is
		// ready, so DoubleUp is hidden and cash is just the 1000 reward.
		PlayerPrefs.SetInt("totalLevels", 3);
		Level(1);
		Do("trigger Goal", "wait 4");
		Assert.True(Shown("CompleteDialog") && !Shown("DoubleUp"));
		Assert.Equal(3, PlayerPrefs.GetInt("totalLevels"));
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal(1000, Cash);
	}

	[Fact]
	public void CrashOffersReviveBackAtTheCheckpointAndTheCountdownFailsTheLevel()
	{
		Level(1);
		Do("trigger Checkpoint1", "trigger Crash");
		Assert.True(Shown("Revive") && !Shown("Pause"));
		Do("click Revive");
		// Reviving places the car within 0.01 of the last checkpoint passed.
		Assert.True(Vector3.Distance(GameObject.Find("Checkpoint1").transform.position, Find<SceneManagerG>().activeCar.transform.position) < 0.01f);
		Assert.True(Shown("Pause") && !Shown("Revive"));
		// Ending the revive countdown by its event fails the level two seconds later.
		Do("trigger Crash", "event ReviveCountdown", "wait 2");
		Assert.True(GameObject.Find("LevelFailSound").GetComponent<AudioSource>().isPlaying);
		Assert.True(Shown("FailDialog") && !Shown("Revive"));
	}

	[Fact]
	public void EveryThirdReviveTakesARewardedAdAndACrashWithNoAdEndsTheRun()
	{
		Level(1);
		for (int revive = 1; revive <= 6; revive++)
		{
			// Ads are ready only for revives 1 to 3. The third revive plays the rewarded video,
			// and the sixth, with ads not ready, plays the other network's rewarded video. The
			// counts are cumulative because output is never cleared.
			Advertisement.isInitialized = revive <= 3;
			Do("trigger Crash", "click Revive");
			Assert.Equal(revive < 3 ? 0 : 1, Count("Unity Ads: showing rewardedVideo"));
			Assert.Equal(revive < 6 ? 0 : 1, Count("Google Mobile Ads: showing rewarded video"));
			Assert.True(Shown("Pause") && !Shown("Revive"));
		}
		// The seventh crash comes with ads still not ready, so neither Revive nor Pause shows and
		// the fail dialog follows two seconds later.
		Do("trigger Crash");
		Assert.False(Shown("Revive") || Shown("Pause"));
		Do("wait 2");
		Assert.True(Shown("FailDialog"));
	}

	[Fact]
	public void RunningOutOfTimeFailsTheLevelOnce()
	{
		Level(1);
		// At 75.5 seconds the fail image is on. A second later the wait screen shows, and a second
		// after that the fail dialog replaces it.
		Do("wait 75.5");
		Assert.True(GameObject.Find("failImg").GetComponent<Image>().enabled);
		Do("wait 1");
		Assert.True(Shown("PleaseWait"));
		Do("wait 1");
		Assert.True(Shown("FailDialog") && !Shown("PleaseWait"));
		Do("wait 3");
		// Three more seconds still leave only one interstitial, so the fail path runs only once.
		Assert.Equal(1, Count("showing interstitial"));
	}

	[Fact]
	public void ObstaclesLaunchBallsSendTrucksAndTurn()
	{
		PlayerPrefs.SetInt("SelectedBus", 1);
		Game.Start("Gameplay");
		Do("wait 1");
		// The precision argument rounds before comparing. After one second the truck is 10 units
		// past its spawner and the ball is at z 10.
		Assert.Equal(10, GameObject.Find("Truck(Clone)").transform.position.x - GameObject.Find("TruckSpawner").transform.position.x, 1);
		Assert.Equal(10, GameObject.Find("Ball(Clone)").transform.position.z, 1);
		// A quaternion's z part is sin(θ/2), so sin(π/4) ≈ 0.71 means the windmill has turned 90°
		// about z.
		Assert.Equal(Math.Sin(Math.PI / 4), GameObject.Find("Windmill").transform.rotation.z, 2);
		Do("wait 1");
		// After two seconds one ball is on each side of x = 0 and the truck has reached x ≈ 3.
		Assert.Equal(1, Engine.objects.Count(ball => ball.name == "Ball(Clone)" && ball.transform.position.x > 0));
		Assert.Equal(1, Engine.objects.Count(ball => ball.name == "Ball(Clone)" && ball.transform.position.x < 0));
		Assert.Equal(3, GameObject.Find("Truck(Clone)").transform.position.x, 1);
	}

	[Fact]
	public void GameplayHandlerPausesResumesAndShowsItsDialogsAfterAnInterstitial()
	{
		Level(1);
		GameplayHandlerScript handler = Find<GameplayHandlerScript>();
		handler.PauseBtnClicked();
		Assert.True(Shown("PauseDialog") && Time.timeScale == 0);
		handler.ResumeBtnClicked();
		Assert.True(!Shown("PauseDialog") && Time.timeScale == 1);
		// The complete dialog appears between 1.9 and 2.1 seconds after completeAd.
		handler.completeAd();
		Do("wait 1.9");
		Assert.False(Shown("CompleteDialog"));
		Do("wait 0.2");
		Assert.True(Shown("CompleteDialog"));
		Assert.Equal(2, PlayerPrefs.GetInt("totalLevels"));
		handler.failAd();
		Do("wait 2");
		Assert.True(Shown("FailDialog"));
		// Interstitials are counted over the whole test, including the ones from completeAd and
		// failAd.
		Assert.Equal(3, Count("showing interstitial"));
		handler.RestartBtnClicked();
		Do("wait 0.02");
		// Restart loads a new scene, so the handler must be found again before use.
		handler = Find<GameplayHandlerScript>();
		Assert.True(Shown("IntroCamera"));
		handler.NextBtnClicked();
		Do("wait 0.02");
		// Next replaces the handler with a new instance, which shows that the scene was reloaded.
		Assert.NotSame(handler, Find<GameplayHandlerScript>());
		Find<GameplayHandlerScript>().HomeBtnClicked();
		Do("wait 0.02");
		Assert.True(Shown("Menu"));
	}

	[Fact]
	public void InterstitialsShowTheAudienceNetworkAdOnceThenGoogles()
	{
		Level(1);
		// The first interstitial comes from one network and the next from the other, in that
		// order.
		Do("click Pause", "click Resume", "click Pause");
		Assert.Equal(1, Count("Audience Network: showing interstitial"));
		Assert.Equal(1, Count("Google Mobile Ads: showing interstitial"));
		Assert.True(output.ToString().IndexOf("Audience Network: showing") < output.ToString().IndexOf("Google Mobile Ads: showing interstitial"));
	}
}
