// The host's part: the build's scene list, each scene built in code with the objects its scripts use,
// since engine scenes are not written. Texts, sprites and clips are short placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Registers the build's scenes in index order, each with a builder that creates its objects in
/// code and wires them into the scripts' public fields. SceneManager.Load runs a builder while
/// Awake is held back, so every field a builder sets, whether by hand or through Fill, is in place
/// before any script's Awake or Start. Each builder sets its arrays and any references that must be
/// shared or active first. It then calls Fill on each script, which only fills fields still null.
/// Objects take the names of their fields or of the names passed here, and Program's commands find
/// an object by the first one with a given name.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Clearing first keeps a second Register from adding the scenes twice; the order of the
		// Add calls gives the build indices, Splash 0 through LevelScroller 4, that Program's
		// numeric argument and LoadScene(int) use.
		SceneManager.buildScenes.Clear();
		Add("Splash", Splash);
		Add("MainMenu", MainMenu);
		Add("LevelSelection", LevelSelection);
		Add("Level1", Level1);
		Add("LevelScroller", LevelScroller);
	}

	static void Add(string name, Action build) { SceneManager.buildScenes.Add(new KeyValuePair<string, Action>(name, build)); }

	static void Splash()
	{
		var intro = Script<AnimController>("Splash");
		// Fill leaves arrays null, so dot0 to dot3 and button0 to button3 are made here, all
		// inactive.
		intro.dots = Many("dot", 4, false);
		intro.buttons = Many("button", 4, false);
		Fill(intro);
		// Fill has just given anim a component on a new active object; it is then switched off.
		intro.anim.enabled = false;
	}

	static void MainMenu()
	{
		var menu = Script<MainMenuScript>("MainMenu");
		// Set by hand because Fill would give a GameObject field an inactive object, and removeAds
		// is made active.
		menu.removeAds = Obj("removeAds", true);
		Fill(menu);
	}

	static void LevelSelection()
	{
		var selection = Script<LevelSelectionScript>("LevelSelection");
		// Fill only puts components on new objects, so a component on the script's own object has
		// to be added here.
		selection.gameObject.AddComponent<AudioSource>();
		// Ten strings, "Objective of level 0" to "Objective of level 9".
		selection.ObjText = Texts("Objective of level ");
		selection.LevelImgs = Enumerable.Range(0, 10).Select(i => Asset<Sprite>("LevelImg" + i)).ToArray();
		// Each gear gets its own active object, GearAnim0 to GearAnim9, holding an Animation.
		selection.GearAnim = Enumerable.Range(0, 10).Select(i => Obj("GearAnim" + i, true).AddComponent<Animation>()).ToArray();
		selection.ModeScreen = Obj("ModeScreen", true);
		Fill(selection);
	}

	static void LevelScroller()
	{
		var scroller = Script<ScrollerHandler>("ScrollerHandler");
		scroller.panel = Rect("panel", null, 0);
		scroller.btn = new Button[10];
		scroller.locks = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			// Each button is a child of the panel, 400 units apart along x, so btn3 sits at 1200
			// and btn9 at 3600.
			RectTransform button = Rect("btn" + i, scroller.panel, 400 * i);
			button.gameObject.AddComponent<Animator>();
			scroller.btn[i] = button.gameObject.AddComponent<Button>();
			// Each lock is an inactive child of its button, so it stays out of activeInHierarchy
			// until it is switched on.
			scroller.locks[i] = Obj("lock" + i, false, button);
			scroller.locks[i].AddComponent<Animator>();
		}
		scroller.centre = Rect("centre", null, 0);
		scroller.AllDots = Enumerable.Range(0, 10).Select(i => Asset<Sprite>("dot" + i)).ToArray();
		Fill(scroller);
	}

	/// <summary>The gameplay scene: every level's objects, LevelManager turns on what its level needs.</summary>
	static void Level1()
	{
		Obj("Canvas", true).AddComponent<Canvas>();
		GameObject followCam = Obj("FollowCam", true);
		followCam.AddComponent<Camera>();
		GameObject craneCam = Obj("CraneCam", false), carUi = Obj("CarUi", false), craneControls = Obj("CraneControls", false);
		GameObject craneDrive = Obj("CraneDrive", false), dashboard = Obj("Dashboard", false), camBtn = Obj("CamBtn", true);
		GameObject craneSideMirror = Obj("CraneSideMirror", false), ramp = Obj("Ramp", true), tipText = Obj("TipText", false);
		GameObject[] detectors = { Obj("car1_detector", false), Obj("car2_detector", false) };
		// Both cars are inactive children of active parents, so their scripts wake only once a car
		// is switched on.
		GameObject[] cars = { Car(0, Obj("Vehicles", true)), Car(1, Obj("CarPosition", true)) };
		// Only the first car carries the currentcar tag.
		cars[0].tag = "currentcar";
		followCam.AddComponent<SmoothFollow>().target = cars[0].transform;
		for (int i = 0; i < 2; i++)
		{
			var parking = cars[i].GetComponent<Parking>();
			parking.VehicleUI = carUi;
			parking.CraneUI = craneControls;
			parking.CraneDriveUI = craneDrive;
			parking.CraneCam = craneCam;
			parking.FollowCam = followCam;
			parking.DashBoard = dashboard;
			// Each car is paired with the other one and the other's detector: for i = 0 that is
			// cars[1] and car2_detector.
			parking.SecondVehicle = cars[1 - i];
			parking.SecondDetector = detectors[1 - i];
			parking.tipText = tipText;
			parking.ramp = ramp;
			parking.camBtn = camBtn;
			parking.craneMirrorImg = craneSideMirror;
			// Fill comes after the shared references, so the objects set above are kept and only
			// the remaining null fields are filled.
			Fill(parking);
		}

		var manager = Script<GameController>("_Manager");
		manager.filledStars = Many("filledStar", 3, true);
		Fill(manager);
		// GameController, RewardedVideo and TimeSystem share the one _Manager object.
		Fill(manager.gameObject.AddComponent<RewardedVideo>());
		Fill(manager.gameObject.AddComponent<TimeSystem>());
		Fill(Script<SoundManager>("_SoundManager"));

		var levels = Script<LevelManager>("_LevelManager");
		levels.SmartCrane = Obj("SmartCrane", true);
		levels.SmartCrane2 = Obj("SmartCrane2", false);
		levels.SmartCrane.AddComponent<Rigidbody>().isKinematic = true;
		levels.SmartCrane2.AddComponent<Rigidbody>().isKinematic = true;
		// PlacedCar0 to PlacedCar10, eleven active objects.
		levels.PlacedCars = Many("PlacedCar", 11, true);
		levels.CustomersCars = cars;
		levels.CarUi = carUi;
		// This field takes the Camera component, while the other scripts are given the FollowCam
		// object itself.
		levels.followCam = followCam.GetComponent<Camera>();
		levels.craneCam = craneCam;
		levels.craneControls = craneControls;
		levels.craneDrive = craneDrive;
		levels.PositionsCrane = Many("CraneSlot", 2, true);
		levels.PositionsCar = Many("CarSpawn", 6, true);
		levels.Levels = Many("Level", 10, false);
		levels.Ramp = ramp;
		levels.car1_detector = detectors[0];
		levels.car2_detector = detectors[1];
		Fill(levels);

		var crane = Script<CraneController>("CraneController");
		crane.gameObject.AddComponent<AudioSource>();
		crane.handles = Many("handle", 3, false);
		crane.craneUI = craneControls;
		crane.craneCam = craneCam;
		crane.followCam = followCam;
		crane.vehicleUI = carUi;
		crane.insideColliders = new[] { Obj("InsideCollider", true).AddComponent<Collider>() };
		crane.insideColliders2 = new[] { Obj("InsideCollider2", true).AddComponent<Collider>() };
		crane.DashboardCar = dashboard;
		crane.camBtn = camBtn;
		Fill(crane);
		// Fill has made raycastObj a new active object at the origin; it is moved to the same x
		// and z as CraneParkingSpot below.
		crane.raycastObj.position = new Vector3(50, 0, 50);

		// The trigger spots that Parking handles, each a collider the player can send in a contact.
		Spot("CraneParkingSpot", "craneparking", null).transform.position = new Vector3(50, 0.8f, 50);
		Spot("ParkingSpot", "parking", null);
		GameObject inside = Obj("CraneInside", true);
		// CraneInsideSpot is a child of CraneInside, and InsideMarker is a child of that spot.
		Obj("InsideMarker", true, Spot("CraneInsideSpot", "craneinsidepark", inside.transform).transform);
		// Starts at 1, so the slots are InsideSlot1 to InsideSlot3.
		for (int i = 1; i < 4; i++) Obj("InsideSlot" + i, true, inside.transform);
		Spot("CraneSwitchSpot", "craneswitch", null);
		Spot("CarSwitchSpot", "carswitch", null);
		Spot("CraneSwitchParkSpot", "craneswitchpark", null);
		Spot("Wall", "Untagged", null);
		Spot("Barrier", "ignoreCollider", null);

		var dialogue = Script<DialogueManager>("DialogueManager");
		dialogue.ObjectiveText = Texts("Objective of level ");
		Fill(dialogue);
		// Fill made these objects at the top level; reparenting makes each text follow its screen,
		// because activeInHierarchy checks the parent chain.
		dialogue.TextObj.transform.parent = dialogue.DialogueScreen.transform;
		dialogue.TextInfo.transform.parent = dialogue.InfoScreen.transform;

		var input = Script<VehicleInput>("VehicleInput");
		input.gear = Obj("gear", true);
		input.gear2 = Obj("gear2", true);
		input.gear.AddComponent<Image>();
		input.gear2.AddComponent<Image>();
		// One entry per car, in the same order as cars.
		input.backLight = cars.Select(c => c.GetComponent<LightHandler>().backLights).ToArray();
		input.carDashboard = dashboard;
		input.innerCamCrane = CameraPair("innerCamCrane");
		input.innerCamCrane1 = CameraPair("innerCamCrane1");
		input.followCam = followCam;
		input.star1 = Obj("star1", true);
		input.star2 = Obj("star2", true);
		input.star3 = Obj("star3", true);
		input.craneSideMirror = craneSideMirror;
		Fill(input);

		var enable = Script<EnableObjects>("EnableObjects");
		enable.Objs = Many("Obj", 2, false);
		Fill(enable);
		Fill(Script<LightManager>("LightManager"));

		// The cubes lie along z from CheckDistance at (100, 0, 100): cube0 is 10 units away, cube1
		// and cube2 are 5 units away.
		Script<CheckDistance>("CheckDistance").transform.position = new Vector3(100, 0, 100);
		float[] cubesAlong = { 110, 95, 105 };
		for (int i = 0; i < cubesAlong.Length; i++)
		{
			GameObject cube = Obj("cube" + i, true);
			cube.tag = "cube";
			cube.transform.position = new Vector3(100, 0, cubesAlong[i]);
		}
	}

	/// <summary>A customer car: its physics, scripts, and children Arrow1, a camera and the back lights.</summary>
	static GameObject Car(int index, GameObject parent)
	{
		GameObject car = Obj("Car" + index, false, parent.transform);
		car.AddComponent<Rigidbody>().isKinematic = true;
		car.AddComponent<Collider>();
		car.AddComponent<VehicleController>();
		car.AddComponent<VehicleStandardInput>();
		car.AddComponent<VehicleAudio>();
		car.AddComponent<Parking>();
		// Both cars have a child named Arrow1, so a lookup by name from the scene finds the first
		// car's.
		Obj("Arrow1", false, car.transform);
		// The camera object is active but its Camera is disabled.
		Obj("CarCamera" + index, true, car.transform).AddComponent<Camera>().enabled = false;
		GameObject backLights = Obj("BackLights" + index, false, car.transform);
		// Inactive, so a tag search over active objects does not find it until it is switched on.
		backLights.tag = "backlight";
		car.AddComponent<LightHandler>().backLights = backLights;
		return car;
	}

	static GameObject CameraPair(string name)
	{
		GameObject outer = Obj(name, true);
		outer.AddComponent<Camera>().enabled = false;
		Obj(name + "Child", true, outer.transform).AddComponent<Camera>().enabled = false;
		return outer;
	}

	/// <summary>
	/// The Collider is a one-unit box by default, and the player can name the spot as a Collider or
	/// a Collision argument.
	/// </summary>
	static GameObject Spot(string name, string tag, Transform parent)
	{
		GameObject spot = Obj(name, true, parent);
		spot.tag = tag;
		spot.AddComponent<Collider>();
		return spot;
	}

	/// <summary>
	/// The script's object is always active.
	/// </summary>
	static T Script<T>(string name) where T : MonoBehaviour { return Obj(name, true).AddComponent<T>(); }

	static GameObject Obj(string name, bool active, Transform parent = null)
	{
		// The parent is set before SetActive; during a load, the Wake that SetActive triggers does
		// nothing.
		var o = new GameObject(name);
		o.transform.parent = parent;
		o.SetActive(active);
		return o;
	}

	static RectTransform Rect(string name, Transform parent, float x)
	{
		// Not made through Obj, so it stays active; the RectTransform takes the place of the plain
		// Transform.
		var rect = new GameObject(name).AddComponent<RectTransform>();
		rect.parent = parent;
		rect.anchoredPosition = new Vector2(x, 0);
		return rect;
	}

	static GameObject[] Many(string name, int count, bool active)
	{
		// Names run from name0 to name(count - 1).
		return Enumerable.Range(0, count).Select(i => Obj(name + i, active)).ToArray();
	}

	/// <summary>
	/// Always ten entries, suffixed 0 to 9.
	/// </summary>
	static string[] Texts(string prefix) { return Enumerable.Range(0, 10).Select(i => prefix + i).ToArray(); }

	/// <summary>
	/// A bare asset with a name; it is not a GameObject, so it never joins the scene's objects.
	/// </summary>
	static T Asset<T>(string name) where T : UnityEngine.Object, new() { return new T { name = name }; }

	/// <summary>
	/// Fills each empty reference field with a new object named after the field: an inactive GameObject,
	/// an active object holding the component, or a placeholder sprite or clip. Arrays are set by hand.
	/// </summary>
	static void Fill(MonoBehaviour script)
	{
		// Only public instance fields are touched; non-public fields are left as they are.
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// Values that are already set are kept, and value-type fields never read as null, so
			// they are skipped too.
			if (field.GetValue(script) != null) continue;
			Type type = field.FieldType;
			if (type == typeof(GameObject)) field.SetValue(script, Obj(field.Name, false));
			else if (type == typeof(Transform)) field.SetValue(script, Obj(field.Name, true).transform);
			else if (typeof(Component).IsAssignableFrom(type)) field.SetValue(script, Obj(field.Name, true).AddComponent(type));
			else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			{
				// Needs a parameterless constructor; any other UnityEngine.Object type gets a bare
				// instance named after the field.
				var asset = (UnityEngine.Object)Activator.CreateInstance(type);
				asset.name = field.Name;
				field.SetValue(script, asset);
			}
		}
	}
}
