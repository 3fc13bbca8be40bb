// The start: does the engine's part for the game's two scenes. It builds MainMenu and Gameplay out of
// GameObjects and the scripts of src/, wiring each public field and button as the scene would, runs
// frames at 50 a second and reads the player's taps as typed commands, one a line (see README). The
// numbers (prices, speeds, level times, positions) are the scenes' own; art is left out.
using System;
using System.Collections.Generic;
using System.Globalization;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All state here is static: Build refills the four lists each time Engine loads a scene, so they
/// only ever hold objects of the scene now loaded. Command is the one entry point for input. A tap,
/// a trigger or an event each run one frame after the call, wait runs many frames, and show runs
/// none.
/// </summary>
public static class Game
{
	// A button, or an animation event, and what the scene wires to it.
	class Wire
	{
		/// <summary>
		/// The object whose name a command must match. Taps are looked up by this name, and show
		/// looks them up by reference.
		/// </summary>
		public GameObject owner;
		public Action call;
		/// <summary>
		/// Optional. While it is active in the hierarchy, Call skips this wire and show lists it as
		/// "(locked)". Each level button gets its lock object here.
		/// </summary>
		public GameObject blocker;
	}

	/// <summary>
	/// Seconds per frame, so 50 frames make one second; wait divides by this to count its frames.
	/// </summary>
	public const float Frame = 0.02f;
	// 0 plays the level the player picked; a level number puts SceneManagerG in its test mode.
	public static int testingLevel;
	/// <summary>
	/// Every button that Button wires, in the order it was made. Several share a name ("Yes", "OK",
	/// "Home", "Restart"), so Call takes the first one that is shown and not locked.
	/// </summary>
	static readonly List<Wire> taps = new List<Wire>();
	/// <summary>
	/// Animation events, keyed by the object that plays them: the intro camera and the revive
	/// countdown.
	/// </summary>
	static readonly List<Wire> events = new List<Wire>();
	static readonly List<GameObject> signs = new List<GameObject>();
	/// <summary>
	/// The buses whose world positions show prints.
	/// </summary>
	static readonly List<GameObject> buses = new List<GameObject>();

	public static void Main(string[] args)
	{
		if (args.Length > 0)
		{
			// A first argument that is not an integer makes int.Parse throw, before any scene is
			// built.
			testingLevel = int.Parse(args[0]);
		}
		Start("MainMenu");
		string line;
		// Input stops at the end of the input stream, or once Engine.quit is set, which
		// Application.Quit does.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	public static void Start(string scene)
	{
		// This is set before Load because Load calls it. Every later load, including one asked for
		// by Application.LoadLevel inside a Step, reuses the same Build.
		Engine.BuildScene = Build;
		// Clears a quit left over from an earlier run, so Start can run the game again.
		Engine.quit = false;
		Engine.Load(scene);
	}

	public static void Command(string line)
	{
		// The split keeps everything after the first space as one name, so "click  Play" gives the
		// name "Play". An empty line leaves words[0] empty and is ignored.
		string[] words = line.Trim().Split(' ', 2);
		string name = words.Length > 1 ? words[1].Trim() : string.Empty;
		float seconds;
		if (words[0] == "click")
		{
			Call(taps, name);
		}
		else if (words[0] == "event")
		{
			Call(events, name);
		}
		else if (words[0] == "trigger")
		{
			Drive(name);
		}
		else if (words[0] == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			// The frame count is rounded to the nearest whole frame, so "wait 2" gives 2 / 0.02 =
			// 100 steps. The loop stops early if a frame quits the game.
			for (int frame = (int)Math.Round(seconds / Frame); frame > 0 && !Engine.quit; frame--)
			{
				Engine.Step(Frame);
			}
		}
		else if (words[0] == "show")
		{
			Show();
		}
		else if (words[0] != string.Empty)
		{
			Console.WriteLine("unknown command: " + line);
		}
	}

	// Only a button shown in the hierarchy, and not under an active lock, takes a tap.
	static void Call(List<Wire> wires, string name)
	{
		// Matches in list order. In MainMenu, "click Yes" reaches the exit dialog's Yes while that
		// dialog is shown, and otherwise BuyDialog's Yes.
		Wire wire = wires.Find(w => w.owner.name == name && w.owner.activeInHierarchy && (w.blocker == null || !w.blocker.activeInHierarchy));
		if (wire == null)
		{
			// Prints, for example, "no Play to tap", or "no IntroCamera to play to its event".
			Console.WriteLine("no " + name + " to " + (wires == taps ? "tap" : "play to its event"));
			return;
		}
		wire.call();
		// One frame runs after the call. Scripts then start and update, zero-delay timers fire,
		// and any scene change the call asked for through Application.LoadLevel happens, all
		// before the next command is read.
		Engine.Step(Frame);
	}

	static void Drive(string name)
	{
		// Find sees only active objects, so a checkpoint that is not yet shown (Checkpoint2 at the
		// start) cannot be driven into.
		GameObject trigger = GameObject.Find(name);
		// In MainMenu no SceneManagerG exists, so every trigger there prints the failure message.
		SceneManagerG level = UnityEngine.Object.FindObjectOfType<SceneManagerG>();
		if (trigger == null || trigger.GetComponent<Collider>() == null || level == null)
		{
			Console.WriteLine("no trigger " + name + " to drive into");
			return;
		}
		// The car is moved onto the trigger before OnTriggerEnter is called, so scripts that read
		// the car's position see it at the trigger.
		level.activeCar.transform.position = trigger.transform.position;
		Engine.Trigger(trigger, level.activeCar.GetComponent<Collider>());
		Engine.Step(Frame);
	}

	static void Show()
	{
		List<string> shown = new List<string>(), buttons = new List<string>(), images = new List<string>(), lines = new List<string>();
		// Engine.objects is kept in creation order, so each list prints in the order Build made
		// its objects. Inactive objects and their children are left out.
		foreach (GameObject seen in Engine.objects)
		{
			if (!seen.activeInHierarchy)
			{
				continue;
			}
			Wire tap = taps.Find(w => w.owner == seen);
			Text text = seen.GetComponent<Text>();
			Image image = seen.GetComponent<Image>();
			if (signs.Contains(seen))
			{
				shown.Add(seen.name);
			}
			if (tap != null)
			{
				buttons.Add(tap.blocker != null && tap.blocker.activeInHierarchy ? seen.name + " (locked)" : seen.name);
			}
			// An Image counts only while it is enabled, so the loading images stay out of the list
			// until a script turns them on.
			if (image != null && image.enabled)
			{
				images.Add(seen.name);
			}
			if (text != null)
			{
				// Every shown Text is printed, even one whose text is still empty.
				lines.Add(seen.name + ": \"" + text.text + "\"");
			}
			if (buses.Contains(seen))
			{
				lines.Add(seen.name + " at " + seen.transform.position);
			}
		}
		Console.WriteLine("showing: " + string.Join(", ", shown));
		Console.WriteLine("buttons: " + string.Join(", ", buttons));
		Console.WriteLine("images: " + string.Join(", ", images));
		lines.ForEach(Console.WriteLine);
	}

	static void Build(string scene)
	{
		// Load has already destroyed the old scene. Clearing the lists keeps its wires from
		// matching a name in the new one.
		taps.Clear();
		events.Clear();
		signs.Clear();
		buses.Clear();
		// Any scene name other than "MainMenu" builds Gameplay.
		if (scene == "MainMenu")
		{
			MainMenu();
		}
		else
		{
			Gameplay();
		}
		// Made last, so after Load its scripts wake after those of the scene: Load wakes scripts
		// in the order they were attached.
		GameObject ads = Make("Ads", null);
		ads.AddComponent<AdsCalling>();
		ads.AddComponent<FacebookADS>().PlacementId = "YOUR_PLACEMENT_ID";
		ads.AddComponent<GoogleMobileAdsDemoScript>();
	}

	// A sign is a panel, dialog or marker that `show` names while it is shown.
	static GameObject Make(string name, GameObject parent, bool active = true, bool sign = false)
	{
		// The constructor adds the object to Engine.objects, so creation order is the order Find,
		// FindObjectOfType and show see objects in.
		GameObject made = new GameObject(name);
		made.transform.parent = parent == null ? null : parent.transform;
		// While the scene is loading, the Refresh inside SetActive does nothing. Scripts wake only
		// when Load finishes, and then only under active objects.
		made.SetActive(active);
		if (sign)
		{
			signs.Add(made);
		}
		return made;
	}

	static GameObject Button(string name, GameObject parent, Action call, GameObject blocker = null)
	{
		// A button has no component of its own; what a tap does lives only in its Wire.
		GameObject button = Make(name, parent);
		taps.Add(new Wire { owner = button, call = call, blocker = blocker });
		return button;
	}

	static GameObject Bus(int index, GameObject parent)
	{
		// The index is zero-based and the name one-based: index 0 makes "Bus1".
		GameObject bus = Make("Bus" + (index + 1), parent);
		buses.Add(bus);
		return bus;
	}

	static T Widget<T>(string name, GameObject parent, bool active = true) where T : Component, new()
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	static void MainMenu()
	{
		// The menu is active, so its script wakes when the scene loads. The garage and level
		// selection start inactive, so their scripts stay asleep until they are shown.
		GameObject menu = Make("Menu", null, true, true);
		MainMenuScript menuScript = menu.AddComponent<MainMenuScript>();
		GameObject exitDialog = Make("ExitDialog", menu, false, true);
		GameObject garage = Make("Garage", null, false, true);
		GameObject levels = Make("LevelSelection", null, false, true);
		Button("Like", menu, menuScript.LikeBtnClicked);
		Button("More", menu, menuScript.MoreBtnClicked);
		Button("HeightMode", menu, menuScript.HeightModeBtnClicked);
		Button("RiverMode", menu, menuScript.RiverModeBtnClicked);
		// Showing the garage runs Refresh on it: the wheels' and CarSelectionScript's Awake and
		// OnEnable run inside this call, and their Start runs in the frame Call steps next.
		Button("Play", menu, () => { menu.SetActive(false); garage.SetActive(true); });
		Button("Exit", menu, () => exitDialog.SetActive(true));
		Button("Yes", exitDialog, menuScript.YesBtnClicked);
		Button("No", exitDialog, () => exitDialog.SetActive(false));

		// The buses and their wheels come before the garage's script, so the wheels start first.
		GameObject[] vehicles = new GameObject[10], infos = new GameObject[10], positions = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			positions[i] = Make("Position" + (i + 1), garage);
			// Every position is (0, 0, -20), and each bus is placed on its own position.
			positions[i].transform.position = new Vector3(0, 0, -20);
			vehicles[i] = Bus(i, garage);
			vehicles[i].transform.position = positions[i].transform.position;
			for (int wheel = 0; wheel < 4; wheel++)
			{
				Widget<WheelRotateScript1>("Wheel", vehicles[i]);
			}
			infos[i] = Make("Bus" + (i + 1) + "Info", garage, false, true);
			// Base speeds rise by 10 from 80 Km/h for Bus1 to 170 Km/h for Bus10.
			Widget<Text>("Speed", Make("SpeedPanel", infos[i])).text = (80 + 10 * i) + " Km/h";
		}
		Purchaser purchaser = Widget<Purchaser>("Purchaser", null);
		CarSelectionScript cars = garage.AddComponent<CarSelectionScript>();
		cars.Vehicles = vehicles;
		cars.VehiclesInfo = infos;
		cars.Positions = positions;
		cars.MoveTarget = Make("MoveTarget", garage);
		// Nine purchase prices for ten buses, from 1000 up to 9000.
		cars.VehiclePrices = new int[9];
		cars.UpgradeVehiclePrices = new int[10];
		cars.UpgradedSpeed = new int[10];
		for (int i = 0; i < 10; i++)
		{
			// An upgrade of Bus1 costs 500 and an upgrade of Bus10 costs 1400. The upgraded speed,
			// 110 + 10i, is always 30 above that bus's base speed of 80 + 10i.
			cars.UpgradeVehiclePrices[i] = 500 + 100 * i;
			cars.UpgradedSpeed[i] = 110 + 10 * i;
			if (i < 9)
			{
				cars.VehiclePrices[i] = 1000 * (i + 1);
			}
		}
		cars.levelSelection = levels;
		cars.BusSelection = garage;
		cars.cashText = Widget<Text>("Cash", garage);
		cars.Locked = Make("locked", garage, true, true);
		cars.VehiclePriceText = Widget<Text>("BusPrice", garage);
		cars.leftButton = Button("Left", garage, cars.LeftButtonClicked);
		cars.rightButton = Button("Right", garage, cars.RightButtonClicked);
		cars.BuyButton = Button("Buy", garage, cars.BuyButtonClicked);
		cars.SelectBtn = Button("Select", garage, cars.SelectButtonClicked);
		cars.UpgradeBtn = Button("Upgrade", garage, cars.UpgradeBtnClicked);
		cars.UpgradeText = Widget<Text>("UpgradePrice", cars.UpgradeBtn);
		cars.VideoButton = Button("Video", garage, cars.VideoButtonClicked);
		// Unlock buys through Purchaser. The store here fails every purchase, so nothing gets
		// unlocked.
		cars.unlockAll = Button("Unlock", garage, purchaser.BuyNonConsumable);
		Button("BuyConsumable", garage, purchaser.BuyConsumable);
		Button("BuySubscription", garage, purchaser.BuySubscription);
		Button("Restore", garage, purchaser.RestorePurchases);
		cars.BuyDialog = Make("BuyDialog", garage, false, true);
		Button("Yes", cars.BuyDialog, cars.YesButtonClickedBuyDialog);
		Button("No", cars.BuyDialog, cars.NoButtonClickedBuyDialog);
		cars.NotEnoughCashDialog = Make("NotEnoughCashDialog", garage, false, true);
		Button("OK", cars.NotEnoughCashDialog, cars.OkButtonNotEnoughCash);
		cars.NotEnoughUpgradeCashDialog = Make("NotEnoughUpgradeCashDialog", garage, false, true);
		// This OK only hides its dialog, with no script method behind it.
		Button("OK", cars.NotEnoughUpgradeCashDialog, () => cars.NotEnoughUpgradeCashDialog.SetActive(false));
		cars.loading = Widget<Image>("loading", garage);
		cars.loading.enabled = false;

		LevelSelectionScript levelScript = levels.AddComponent<LevelSelectionScript>();
		levelScript.locks = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			// A copy per pass, so each lambda passes its own index (Level1 passes 0). Capturing i
			// itself would hand every button the value 10 left after the loop.
			int level = i;
			levelScript.locks[i] = Make("Lock" + (i + 1), levels);
			Button("Level" + (i + 1), levels, () => levelScript.LevelButtonClicked(level), levelScript.locks[i]);
		}
		levelScript.Loading = Make("Loading", levels);
		levelScript.Loading.AddComponent<Image>().enabled = false;
	}

	static void Gameplay()
	{
		// SceneManagerG wakes first: it sets the level and the active bus that the others read.
		SceneManagerG manager = Widget<SceneManagerG>("SceneManager", null);
		// Any testing level above 0 picks TestMode; 0 picks BuildMode.
		manager.mode = testingLevel > 0 ? SceneManagerG.Mode.TestMode : SceneManagerG.Mode.BuildMode;
		manager.TestingLevelNo = testingLevel;
		manager.Player = Make("Player", null);
		manager.levelText = Widget<Text>("LevelText", null);
		manager.spawnP = new Transform[10];
		manager.Vehicles = new GameObject[10];
		GameObject[] levels = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			manager.spawnP[i] = Make("Spawn" + (i + 1), null).transform;
			// Spawn k stands at z = -10(k-1), turned 10(k-1) degrees about y. Spawn3, for example,
			// is at (0, 0, -20), turned 20 degrees.
			manager.spawnP[i].position = new Vector3(0, 0, -10 * i);
			manager.spawnP[i].rotation = Quaternion.Euler(0, 10 * i, 0);
			// Each bus is a Player-tagged child of Player, with a Rigidbody, a Collider and a car
			// controller, so Engine.Step moves it by its velocity.
			GameObject bus = Bus(i, manager.Player);
			bus.tag = "Player";
			bus.AddComponent<Rigidbody>();
			bus.AddComponent<Collider>();
			bus.AddComponent<RCC_CarControllerV3>();
			manager.Vehicles[i] = bus;
			// The ten level objects start inactive and are handed to the handler below.
			levels[i] = Make("Level" + (i + 1), null, false);
		}

		GameObject camera = Make("Camera", null);
		camera.transform.position = new Vector3(0, 5, -15);
		GameplayHandlerScript handler = Widget<GameplayHandlerScript>("GameplayHandler", null);
		handler.Vehicles = manager.Vehicles;
		handler.Levels = levels;
		handler.cam = camera.AddComponent<RCC_Camera>();
		camera.AddComponent<LookAtScript>().handler = handler;

		GameplayScript gameplay = Widget<GameplayScript>("Gameplay", null);
		gameplay.levelTime = new int[10];
		for (int i = 0; i < 10; i++)
		{
			// Level times rise by 15, from 75 for the first level to 210 for the tenth.
			gameplay.levelTime[i] = 75 + 15 * i;
		}
		gameplay.GameButtons = new GameObject[] { Button("Pause", null, gameplay.PauseBtnClicked), Make("Controls", null, true, true) };
		gameplay.TimeText = Widget<Text>("Timer", null);
		gameplay.plzwait = Make("PleaseWait", null, false, true);
		gameplay.objectiveDia = Make("Objective", null, false, true);
		Button("OK", gameplay.objectiveDia, gameplay.okBtnClicked);
		// One chained assignment makes gameplay and handler share the same dialog object. The fail
		// and pause dialogs below are shared the same way.
		gameplay.GameCompleteDialog = handler.CompleteDialog = Make("CompleteDialog", null, false, true);
		gameplay.rewardText = Widget<Text>("Reward", gameplay.GameCompleteDialog);
		gameplay.doubleUp = Button("DoubleUp", gameplay.GameCompleteDialog, gameplay.VideoButtonClicked);
		Button("Next", gameplay.GameCompleteDialog, gameplay.NextBtnClicked);
		Button("Home", gameplay.GameCompleteDialog, gameplay.HomeBtnClicked);
		gameplay.GameFailDialog = handler.failDia = Make("FailDialog", null, false, true);
		Button("Restart", gameplay.GameFailDialog, gameplay.RestartBtnClicked);
		Button("Home", gameplay.GameFailDialog, gameplay.HomeBtnClicked);
		gameplay.pauseDia = handler.PauseDialog = Make("PauseDialog", null, false, true);
		Button("Resume", gameplay.pauseDia, gameplay.resumeBtnClicked);
		Button("Restart", gameplay.pauseDia, gameplay.RestartBtnClicked);
		Button("Home", gameplay.pauseDia, gameplay.HomeBtnClicked);

		GameObject intro = Make("IntroCamera", null, true, true);
		// Declared before the button so the lambda can capture it. It is assigned at once, before
		// any tap could run the lambda.
		skipButtonScript skip = null;
		GameObject skipButton = Button("Skip", null, () => skip.SkipButton());
		skip = skipButton.AddComponent<skipButtonScript>();
		skip.AnimaionsCameras = new GameObject[] { intro };
		skip.skipButton = skipButton;
		skip.objectiveDia = gameplay.objectiveDia;
		ObjectiveScript objective = intro.AddComponent<ObjectiveScript>();
		objective.SkipButtton = skipButton;
		objective.ObjectiveDia = gameplay.objectiveDia;
		// "event IntroCamera" runs ObjectiveScript.EventCall.
		events.Add(new Wire { owner = intro, call = objective.EventCall });
		gameplay.StartCameras = intro;

		foreach (string sound in new string[] { "GPSound", "LevelCompleteSound", "LevelFailSound", "buttonclick" })
		{
			// Only GPSound starts playing; the other three sources start stopped.
			Widget<AudioSource>(sound, null).isPlaying = sound == "GPSound";
		}
		Widget<Image>("failImg", null).enabled = false;
		Widget<Image>("completeImg", null).enabled = false;

		// The track: two checkpoints in a chain, a crash and the goal.
		CompleteFailScript crash = null;
		// The same capture trick as skip: crash is assigned below, after the lambda is made but
		// before any tap can run it.
		GameObject revive = Button("Revive", null, () => crash.VideoButtonClicked());
		revive.SetActive(false);
		GameObject countdown = Make("ReviveCountdown", revive);
		// The countdown sits under the hidden Revive button, so "event ReviveCountdown" finds
		// nothing until Revive is shown.
		events.Add(new Wire { owner = countdown, call = countdown.AddComponent<GameOverScript>().EventCall });
		// The chain is built backward from the goal at z = 300. Checkpoint2, at z = 200, points to
		// Goal; Checkpoint1, at z = 100, points to Checkpoint2.
		GameObject next = Track("Goal", "complete", 300, revive);
		for (int i = 2; i > 0; i--)
		{
			GameObject checkpoint = Track("Checkpoint" + i, "Untagged", 100 * i, null);
			// Only Checkpoint1 starts active.
			checkpoint.SetActive(i == 1);
			checkpoint.AddComponent<AudioSource>();
			Make("Marker", checkpoint, true, true);
			checkpoint.AddComponent<lastCheckPointScript>().NextChk = next;
			next = checkpoint;
		}
		// The crash, at z = 150, is tagged "Fail". Like Goal, it gets a CompleteFailScript with
		// the Revive button.
		crash = Track("Crash", "Fail", 150, revive).GetComponent<CompleteFailScript>();

		// Resources.Load gives a placeholder object outside the scene. Instantiate copies
		// components, so each copy of Ball or Truck carries its own Rigidbody.
		GameObject ball = Resources.Load("Ball") as GameObject;
		ball.AddComponent<Rigidbody>();
		GameObject truck = Resources.Load("Truck") as GameObject;
		truck.AddComponent<Rigidbody>();
		insataniateBallScript launcher = Widget<insataniateBallScript>("BallLauncher", null);
		launcher.transform.position = new Vector3(20, 0, 0);
		launcher.BALL = ball;
		launcher.Force = 500;
		insataniateBallScript1 launcher1 = Widget<insataniateBallScript1>("BallLauncher1", null);
		launcher1.transform.position = new Vector3(-20, 0, 0);
		launcher1.BALL = ball;
		launcher1.Force = 500;
		VelocityScript trucks = Widget<VelocityScript>("TruckSpawner", null);
		trucks.transform.position = new Vector3(0, 0, 250);
		trucks.Truck = truck;
		Widget<WheelRotateScript>("Windmill", null).speed = 120;
	}

	/// <summary>
	/// Makes a tagged trigger with a Collider at (0, 0, z). Only a trigger given a revive button
	/// also gets a CompleteFailScript; checkpoints pass null and get none.
	/// </summary>
	static GameObject Track(string name, string tag, float z, GameObject revive)
	{
		GameObject trigger = Make(name, null);
		trigger.tag = tag;
		trigger.transform.position = new Vector3(0, 0, z);
		trigger.AddComponent<Collider>();
		if (revive != null)
		{
			trigger.AddComponent<CompleteFailScript>().reviveButton = revive;
		}
		return trigger;
	}
}
