/*
 * Drives the Level1 scene in fixed 1/30-second frames through the Play base class. Each test picks
 * a level, calls the scripts' public handlers or sets their static fields, lets frames run with
 * Wait, and then checks which objects are active, component flags, static counters and the lines
 * the game printed. Trigger and collision messages are sent straight to Car0 with SendMessage
 * instead of waiting for physics contacts. Each test starts from the statics and the empty
 * PlayerPrefs file that the Play constructor sets up.
 */
using System.Linq;
using EVP;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class DrivingTests : Play
{
	/// <summary>
	/// Find uses First, so a name that matches no scene object throws instead of returning null.
	/// </summary>
	static Rigidbody Body(string car) { return Find(car).GetComponent<Rigidbody>(); }

	[Fact]
	public void DrivingRacesReversesByGearBrakesAndSteers()
	{
		Level(0);
		var input = Script<VehicleInput>();
		Transform car = Find("Car0").transform;
		// One second of Wait is 30 frames; holding race should take the car more than 2 units
		// along z and above 6 units per second.
		input.Race(true);
		Wait(1);
		Assert.True(car.position.z > 2 && Body("Car0").velocity.magnitude > 6);
		input.Race(false);
		input.Brake(true);
		// After three frames of braking the back lights must already be on, and after three frames
		// without braking they must be off again.
		Wait(0.1f);
		Assert.True(Active("BackLights0"));
		Wait(3);
		Assert.True(Body("Car0").velocity.magnitude < 0.5f);
		input.Brake(false);
		Wait(0.1f);
		Assert.False(Active("BackLights0"));
		// Gear switches the gear button's sprite to "downGear", and the same race input then moves
		// the car back along z from where it stopped.
		input.Gear();
		Assert.Equal("downGear", input.gear.GetComponent<UnityEngine.UI.Image>().sprite.name);
		float parked = car.position.z;
		input.Race(true);
		input.Steering(1);
		Wait(1);
		Assert.True(car.position.z < parked);
		// The precision argument rounds to two decimals, so a sideways drift below 0.005 counts as
		// no steering.
		Assert.NotEqual(0, car.position.x, 2);
	}

	[Fact]
	public void CameraTogglesBetweenFollowAndInsideViews()
	{
		Level(0);
		var input = Script<VehicleInput>();
		// Each press swaps the follow camera for the car's own camera and dashboard, and a second
		// press swaps them back.
		input.CameraBtn();
		Assert.False(Find("FollowCam").GetComponent<Camera>().enabled);
		Assert.True(Find("CarCamera0").GetComponent<Camera>().enabled && Active("Dashboard"));
		input.CameraBtn();
		Assert.True(Find("FollowCam").GetComponent<Camera>().enabled);
		Assert.False(Find("CarCamera0").GetComponent<Camera>().enabled || Active("Dashboard"));
	}

	[Theory]
	[InlineData(3, "innerCamCrane", true)]
	[InlineData(6, "innerCamCrane", true)]
	[InlineData(9, "innerCamCrane1", false)]
	public void CameraToggleOnCraneLevelsUsesTheCranesInnerCameras(int level, string crane, bool carCameras)
	{
		Level(level);
		var input = Script<VehicleInput>();
		// The tagged car may be missing on crane levels; Unity's bool conversion skips the car
		// camera check when it is.
		GameObject current = GameObject.FindGameObjectWithTag("currentcar");
		input.CameraBtn();
		Assert.True(Active("CraneSideMirror"));
		Assert.True(Find(crane).GetComponent<Camera>().enabled && Find(crane + "Child").GetComponent<Camera>().enabled);
		// At levels 3 and 6 the car's camera stays on beside innerCamCrane, but at level 9 it is
		// off while innerCamCrane1 is used.
		if (current) Assert.Equal(carCameras, current.GetComponentInChildren<Camera>().enabled);
		input.CameraBtn();
		Assert.False(Active("CraneSideMirror"));
		Assert.False(Find(crane).GetComponent<Camera>().enabled || Find(crane + "Child").GetComponent<Camera>().enabled);
	}

	[Theory]
	[InlineData(0, true, true, true)]
	[InlineData(1, true, true, false)]
	[InlineData(2, true, false, false)]
	[InlineData(3, false, false, false)]
	public void StarsAreLostPerCollision(int collisions, bool one, bool two, bool three)
	{
		Level(0);
		// The count is set directly and two seconds are allowed for the stars to update; stars go
		// from the third downward, so 1 hides star3 and 3 hides all.
		Parking.collideValue = collisions;
		Wait(2);
		Assert.Equal(new[] { one, two, three }, new[] { "star1", "star2", "star3" }.Select(Active));
	}

	[Fact]
	public void IndicatorsBlinkUntilSwitchedOff()
	{
		Level(0);
		var lights = Script<LightManager>();
		// The lights are on at once, off 18 frames later, and back on after 15 more frames (1.1 s
		// in all).
		lights.LeftIndicator(true);
		lights.RightIndicator(true);
		Assert.True(Active("LeftLight") && Active("RightLight"));
		Wait(0.6f);
		Assert.False(Active("LeftLight") || Active("RightLight"));
		Wait(0.5f);
		Assert.True(Active("LeftLight") && Active("RightLight"));
		// Switching one side off hides it at once; the check 18 frames later only shows that both
		// are dark at that moment.
		lights.LeftIndicator(false);
		Assert.False(Active("LeftLight"));
		Wait(0.6f);
		Assert.False(Active("LeftLight") || Active("RightLight"));
	}

	[Theory]
	[InlineData("ParkingSpot", "CraneCam CraneControls InfoScreen", "FollowCam CarUi CamBtn", "Operate crane with the help of controls to place highlighted spot on ground level")]
	[InlineData("CraneParkingSpot", "LevelComplete", "CraneParkingSpot", null)]
	[InlineData("CraneInsideSpot", "Car1 car2_detector CraneCam InfoScreen", "FollowCam", "Operate crane with the help of controls to place vehicle which is to be drive out on ground level ")]
	[InlineData("CraneSwitchSpot", "CraneDrive ParkingZero InfoScreen", "CarUi", "Drive Crane and take it to specified position ")]
	[InlineData("CarSwitchSpot", "Car1 car2_detector CraneCam", "Ramp FollowCam", null)]
	[InlineData("CraneSwitchParkSpot", "CraneCam", "FollowCam CraneSwitchParkSpot", null)]
	public void AStoppedCarOnASpotDoesWhatItsSpotSays(string spot, string shown, string hidden, string info)
	{
		Level(0);
		// The brake is set to 1 only to see the spot clear it. The car is at rest after the
		// level's start, which is the case the spot acts on.
		VehicleInput.brake = 1;
		Find("Car0").SendMessage("OnTriggerStay", Find(spot).GetComponent<Collider>());
		Assert.All(shown.Split(' '), name => Assert.True(Active(name), name));
		Assert.All(hidden.Split(' '), name => Assert.False(Active(name), name));
		if (info != null) Assert.Equal(info, Text("TextInfo"));
		Assert.Equal(0, VehicleInput.brake);
		// Only ParkingSpot, CraneParkingSpot and CraneInsideSpot turn off the car's
		// VehicleStandardInput; the other spots leave the driver in control.
		Assert.Equal(spot == "ParkingSpot" || spot == "CraneParkingSpot" || spot == "CraneInsideSpot", !Find("Car0").GetComponent<VehicleStandardInput>().enabled);
		Assert.False(Active("BackLights0"));
		bool switched = spot == "CraneInsideSpot" || spot == "CarSwitchSpot";
		// The null-conditional gives null when no object has the tag: expected after
		// CraneSwitchSpot; Car1 after CraneInsideSpot or CarSwitchSpot; Car0 otherwise.
		Assert.Equal(switched ? "Car1" : spot == "CraneSwitchSpot" ? null : "Car0", GameObject.FindGameObjectWithTag("currentcar")?.name);
		if (spot == "CraneInsideSpot") Assert.Equal("InsideSlot3", Find("Car0").transform.parent.name);
		if (spot == "CraneSwitchSpot") Assert.Equal(1, CraneController.switchNumber);
		if (spot == "CraneSwitchParkSpot") Assert.Equal(6f, Find("FollowCam").GetComponent<SmoothFollow>().height);
	}

	[Fact]
	public void AMovingCarOnASpotDoesNothing()
	{
		Level(0);
		// One unit per second along z is enough for the same trigger to change nothing.
		Body("Car0").velocity = new Vector3(0, 0, 1);
		Find("Car0").SendMessage("OnTriggerStay", Find("ParkingSpot").GetComponent<Collider>());
		Assert.True(Active("ParkingSpot") && !Active("CraneCam"));
	}

	[Fact]
	public void HardHitsCountOncePerCooldownShowTheTipAndFailAtThree()
	{
		Level(0);
		GameObject car = Find("Car0");
		// Collisions are built by hand with only the collider set; the car's current velocity is
		// what the hit is measured by.
		Collision wall = new Collision { collider = Find("Wall").GetComponent<Collider>() };
		Body("Car0").velocity = new Vector3(0, 0, 5);
		// Trace: a wall hit at 5, a barrier hit at 7 and a wall hit half a second later all leave
		// the count at 0, and the tip stays hidden.
		car.SendMessage("OnCollisionEnter", wall);
		Assert.Equal(0, Parking.collideValue);
		Body("Car0").velocity = new Vector3(0, 0, 7);
		car.SendMessage("OnCollisionEnter", new Collision { collider = Find("Barrier").GetComponent<Collider>() });
		Wait(0.5f);
		car.SendMessage("OnCollisionEnter", wall);
		Assert.Equal(0, Parking.collideValue);
		Assert.False(Active("TipText"));
		Wait(1);
		// A wall hit at 7 a second later adds one and shows TipText, which is hidden again within
		// 2.3 s.
		Body("Car0").velocity = new Vector3(0, 0, 7);
		car.SendMessage("OnCollisionEnter", wall);
		Assert.Equal(1, Parking.collideValue);
		Assert.True(Active("TipText"));
		Wait(2.3f);
		Assert.False(Active("TipText"));
		Body("Car0").velocity = new Vector3(0, 0, 7);
		// These two wall hits a second apart each count, taking the total from 1 to 3; LevelFail
		// appears only on the third.
		car.SendMessage("OnCollisionEnter", wall);
		Wait(1);
		Body("Car0").velocity = new Vector3(0, 0, 7);
		Assert.False(Active("LevelFail"));
		car.SendMessage("OnCollisionEnter", wall);
		Assert.Equal(3, Parking.collideValue);
		Assert.True(Active("LevelFail"));
	}

	[Theory]
	[InlineData(0, true, false, true)]
	[InlineData(1, false, false, false)]
	[InlineData(2, false, true, true)]
	public void CraneSliderTurnsTheCraneAndItsSound(float value, bool clockWise, bool antiClockWise, bool sound)
	{
		Level(2);
		var crane = Script<CraneController>();
		// Slider 0 sets ClockWise, 2 sets AntiClockWise, and 1 sets neither; the crane's
		// AudioSource is on only while it turns.
		crane.craneSlider.value = value;
		crane.Move();
		Assert.Equal(clockWise, crane.anim.GetBool("ClockWise"));
		Assert.Equal(antiClockWise, crane.anim.GetBool("AntiClockWise"));
		Assert.Equal(sound, crane.GetComponent<AudioSource>().enabled);
	}

	[Theory]
	[InlineData(1, true, true)]
	[InlineData(0, true, false)]
	[InlineData(1, false, false)]
	public void SwitchButtonsShowOnlyOverAParkingAtSliderOne(float value, bool overParking, bool shown)
	{
		Level(2);
		Script<CraneController>().craneSlider.value = value;
		// The switch buttons need both slider value 1 and an active CraneParkingSpot. Arrow1 is
		// checked with activeSelf, so only its own flag counts, whatever its parents show.
		Find("CraneParkingSpot").SetActive(overParking);
		Wait(0.1f);
		Assert.Equal(shown, Active("switchButton") && Active("switchButton1"));
		Assert.Equal(!shown, Find("Arrow1").activeSelf);
		Find("CraneParkingSpot").SetActive(false);
		Wait(0.1f);
		Assert.False(Active("switchButton") || Active("switchButton1"));
	}

	[Fact]
	public void SwitchingHandsTheCarBackToTheDriverAndOpensTheNextParking()
	{
		Level(2);
		// The first switch puts Car0 back at the root, non-kinematic, with input and audio on, and
		// opens ParkingZero; the second call opens ParkingOne.
		Script<CraneController>().SwitchToCar();
		GameObject car = Find("Car0");
		Assert.True(car.transform.parent == null && !car.GetComponent<Rigidbody>().isKinematic);
		Assert.True(car.GetComponent<VehicleStandardInput>().enabled && car.GetComponent<VehicleAudio>().enabled);
		Assert.True(Active("CarUi") && Active("FollowCam") && Active("CamBtn") && !Active("CraneCam") && !Active("CraneControls"));
		Assert.Equal(car.transform, Script<SmoothFollow>().target);
		Assert.True(Active("ParkingZero") && !Active("ParkingOne"));
		Script<CraneController>().SwitchToCar();
		Assert.True(Active("ParkingOne"));
	}

	[Fact]
	public void SoundsPlayTheirClips()
	{
		// Sound must be saved as 1 for the clips to be printed; each one prints as "Sound "
		// followed by the clip name, which Substring(6) keeps.
		PlayerPrefs.SetInt("Sound", 1);
		Level(0);
		var sound = Script<SoundManager>();
		sound.PlayButtonClick();
		sound.HammerSound();
		sound.PaintSound();
		sound.WeldingSound();
		// With sourceEnd muted, the win and fail clips are still expected in the printed list.
		sound.sourceEnd.mute = true;
		sound.PlayWinSound();
		sound.PlayFailSound();
		Assert.Equal(new[] { "buttonClip", "hammarClip", "paintClip", "weldingClip", "winClip", "failClip" },
			Printed.Split('\n').Where(l => l.StartsWith("Sound ")).Select(l => l.Substring(6).Trim()));
	}

	[Fact]
	public void CubesAheadComeNearestFirst()
	{
		Level(0);
		// Only cube2 and cube0 are expected in target, nearest first.
		Assert.Equal(new[] { "cube2", "cube0" }, Script<CheckDistance>().target.Select(c => c.name));
	}
}
