/*
 * Checks what each level of the Level1 scene sets up and what the level flow then does: objective
 * text, active objects, the followed vehicle, the countdown, pause and scene changes, and the
 * outcomes of MissionComplete and MissionFail. Levels are entered through the Play base class,
 * which sets the static level number, loads Level1 and usually closes the objective dialogue. The
 * saved Locked and LockedNew values are read back from PlayerPrefs to follow unlocking.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Utility;
using Xunit;

public class LevelTests : Play
{
	[Theory]
	[InlineData(0, "CarUi Car0 arrow PlacedCar6 PlacedCar10", "PlacedCar0 CraneCam Car1")]
	[InlineData(1, "CarUi Car0 PlacedCar0 PlacedCar6", "PlacedCar1 CraneCam")]
	[InlineData(2, "CraneCam CraneControls Car0 car1_detector PlacedCar6", "PlacedCar0 CarUi")]
	[InlineData(3, "CraneDrive SmartCrane", "CarUi Ramp Car0 PlacedCar0")]
	[InlineData(4, "CarUi Car0 Car1 PlacedCar6", "PlacedCar0")]
	[InlineData(5, "CarUi Car1 arrow PlacedCar6", "Car0 PlacedCar0")]
	[InlineData(6, "CarUi Car0 Car1 PlacedCar6", "PlacedCar0")]
	[InlineData(7, "CraneCam CraneControls Car0 Car1 car1_detector PlacedCar0", "PlacedCar2")]
	[InlineData(8, "CarUi Car1 arrow", "Car0 PlacedCar0")]
	[InlineData(9, "CraneDrive SmartCrane2 Car0 car1_detector", "PlacedCar0")]
	public void EachLevelArrangesItsSceneBehindTheObjective(int level, string active, string inactive)
	{
		// With the dialogue left open the scene stays as first arranged and time stays frozen
		// until Close sets timeScale back to 1.
		Level(level, false);
		Assert.True(Active("Level" + level));
		Assert.All(active.Split(' '), name => Assert.True(Active(name), name));
		Assert.All(inactive.Split(' '), name => Assert.False(Active(name), name));
		Assert.Equal("Objective of level " + level, Text("TextObj"));
		Assert.Equal(0, Time.timeScale);
		// A load that logged any exception text fails here even if every object is placed right.
		Assert.DoesNotContain("Exception", Printed);
		Script<DialogueManager>().Close(Find("DialogueScreen"));
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData(4, "Car1")]
	[InlineData(9, "SmartCrane2")]
	public void CarsAndCranesGoWhereTheirLevelPutsThem(int level, string followed)
	{
		Level(level);
		// The camera follows Car1 at level 4 and SmartCrane2 at level 9. Either way Car0 sits
		// kinematic under CraneSlot0, and the tag stays on Car0 at level 9.
		Assert.Equal(followed, Script<SmoothFollow>().target.name);
		Assert.False(Find(followed).GetComponent<Rigidbody>().isKinematic);
		Assert.Equal("CraneSlot0", Find("Car0").transform.parent.name);
		Assert.True(Find("Car0").GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(level == 4 ? "Car1" : "Car0", GameObject.FindGameObjectWithTag("currentcar").name);
	}

	[Theory]
	[InlineData(0, "02:30", "02:29")]
	[InlineData(4, "04:40", "04:39")]
	public void TimerCountsDownTheLevelsSecondsOnlyOnceTheDialogueIsClosed(int level, string frozen, string running)
	{
		Level(level, false);
		// With the dialogue open, two seconds change nothing, so the timer shows the level's full
		// time: 150 s at level 0 and 280 s at level 4.
		Wait(2);
		Assert.Equal(frozen, Text("timer"));
		Script<DialogueManager>().Close(Find("DialogueScreen"));
		// Fifteen frames later 149.5 s remain and "02:29" is shown, so the fraction is not rounded
		// up.
		Wait(0.5f);
		Assert.Equal(running, Text("timer"));
	}

	[Fact]
	public void TimerFailsTheMissionOnceAtZero()
	{
		PlayerPrefs.SetInt("Sound", 1);
		Level(0);
		// Trace: 1.5 s minus one second leaves 0.5 s, shown as "00:00" with no fail yet; the next
		// second passes zero and sets timeup and LevelFail.
		Script<TimeSystem>().time = 1.5f;
		Wait(1);
		Assert.Equal("00:00", Text("timer"));
		Assert.False(Active("LevelFail"));
		Wait(1);
		Assert.True(TimeSystem.timeup && Active("LevelFail"));
		// Time is restarted so that a fail repeated every frame would print the fail clip more
		// than once.
		Time.timeScale = 1;
		Wait(1);
		Assert.Equal(1, Count("Sound failClip"));
	}

	[Fact]
	public void PauseResumeMenuRestartAndNext()
	{
		Level(0);
		var game = Script<GameController>();
		game.PauseBtn();
		Assert.True(Active("PauseScreen") && Time.timeScale == 0);
		game.ResumeBtn();
		Assert.True(!Active("PauseScreen") && Time.timeScale == 1);
		// Scene changes from the buttons show after the next frames, hence the short waits.
		// NextBtn raises the static level number from 0 to 1.
		game.RestartBtn();
		Wait(0.1f);
		Assert.Equal("Objective of level 0", Text("TextObj"));
		Script<GameController>().NextBtn();
		Wait(0.1f);
		Assert.Equal(1, ScrollerHandler.LevelNumber);
		Assert.Equal("Objective of level 1", Text("TextObj"));
		Script<GameController>().MenuBtn();
		Wait(0.1f);
		Assert.Equal("MainMenu", SceneManager.loadedScene);
	}

	[Fact]
	public void MissionCompleteShowsTheStarsKeptAndUnlocksTheNextLevel()
	{
		PlayerPrefs.SetInt("Sound", 1);
		Level(0);
		// One collision leaves the first of filledStars off and the other two on, and Locked goes
		// from 0 to 1.
		Parking.collideValue = 1;
		Script<GameController>().MissionComplete();
		Assert.Equal(1, Count("Sound winClip"));
		Assert.True(Active("LevelComplete") && !Active("ReviewScreen") && !Active("FinalScreen"));
		Assert.Equal(new[] { false, true, true }, Script<GameController>().filledStars.Select(s => s.activeSelf));
		Assert.Equal(1, PlayerPrefs.GetInt("Locked"));
		// About two seconds after completion the game stops time again.
		Wait(2.1f);
		Assert.Equal(0, Time.timeScale);
	}

	[Theory]
	[InlineData(2, "ReviewScreen LevelComplete")]
	[InlineData(6, "ReviewScreen LevelComplete")]
	[InlineData(9, "FinalScreen")]
	public void MissionCompleteAsksForAReviewOrEndsTheGame(int level, string shown)
	{
		// Levels 2 and 6 ask for a review over the complete screen; level 9, the last, shows only
		// FinalScreen.
		Level(level);
		Script<GameController>().MissionComplete();
		foreach (string screen in new[] { "ReviewScreen", "LevelComplete", "FinalScreen" })
			Assert.Equal(shown.Contains(screen), Active(screen));
	}

	[Theory]
	[InlineData(0, 0, 0, 1, 0)]
	[InlineData(1, 0, 0, 0, 0)]
	[InlineData(5, 5, 0, 6, 1)]
	[InlineData(7, 3, 2, 3, 3)]
	[InlineData(7, 3, 1, 3, 1)]
	public void MissionCompleteUnlocksOnlyFromTheHighestLevelOfEachMode(int level, int locked, int lockedNew, int lockedAfter, int lockedNewAfter)
	{
		// Rows traced: level 0 raises Locked 0 to 1, level 1 leaves Locked 0 alone, level 5 raises
		// Locked 5 to 6 and LockedNew 0 to 1, and level 7 raises LockedNew only when it is 2.
		PlayerPrefs.SetInt("Locked", locked);
		PlayerPrefs.SetInt("LockedNew", lockedNew);
		Level(level);
		Script<GameController>().MissionComplete();
		Assert.Equal(lockedAfter, PlayerPrefs.GetInt("Locked"));
		Assert.Equal(lockedNewAfter, PlayerPrefs.GetInt("LockedNew"));
	}

	[Fact]
	public void MissionFailWithoutAVideoShowsTheFailScreen()
	{
		PlayerPrefs.SetInt("Sound", 1);
		Level(0);
		// With no video loaded, failing pauses at LevelFail, plays the fail clip once and logs an
		// interstitial request.
		Script<GameController>().MissionFail();
		Assert.Equal(1, Count("Sound failClip"));
		Assert.True(Active("LevelFail") && !Active("RewardScreen") && Time.timeScale == 0);
		Assert.Contains("MoPubAds.showAd interstitial-on-selection", Printed);
	}

	[Fact]
	public void MissionFailWithAVideoOffersItAndAWatchedVideoResetsTheCounter()
	{
		Level(0);
		var video = Script<RewardedVideo>();
		// Marking a video as loaded makes the fail offer the RewardScreen instead. Watching it
		// brings LevelFail forward, and completing it clears the collision count and restarts
		// time.
		video.OnRewardedVideoLoad();
		Script<GameController>().MissionFail();
		Assert.True(Active("RewardScreen") && !Active("LevelFail"));
		video.WatchVideo();
		Assert.True(Active("LevelFail"));
		Parking.collideValue = 2;
		video.OnRewardedVideoComplete();
		Assert.Equal(0, Parking.collideValue);
		Assert.Equal(1, Time.timeScale);
	}
}
