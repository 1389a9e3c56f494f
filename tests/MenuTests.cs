/*
 * Exercises the scenes before play: the Splash intro's timing, the main menu's screens, sound and
 * control settings and links, level selection with its locks, and the scrolling level picker. Each
 * test loads a scene through the Play base class, calls the scripts' public button handlers, runs
 * 1/30-second frames with Wait, and checks active objects, sprites, saved PlayerPrefs, printed
 * OpenURL lines and which scene is loaded. Choices made here reach play through saved prefs and
 * the static level number, which some tests follow into Level1.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void IntroShowsPairsOnTimeThenLoadsTheMenu()
	{
		Load("Splash");
		var intro = Script<AnimController>();
		float[] times = { 1.5f, 2.3f, 3.1f, 3.9f };
		float now = 0;
		// Each pass waits until 0.05 s before the pair's time, sees it hidden, waits 0.2 s more
		// and sees it shown. The first wait is 1.45 s, which rounds to 44 frames; now then tracks
		// the time reached.
		for (int pair = 0; pair < 4; pair++)
		{
			Wait(times[pair] - 0.05f - now);
			Assert.False(intro.dots[pair].activeSelf || intro.buttons[pair].activeSelf);
			Wait(0.2f);
			now = times[pair] + 0.15f;
			Assert.True(intro.dots[pair].activeSelf && intro.buttons[pair].activeSelf);
		}
		Assert.True(intro.anim.enabled && intro.txt.activeSelf);
		// After the loop now is 4.05, so the menu must load between about 5.4 and 5.6 seconds.
		Wait(5.4f - now);
		Assert.Equal("Splash", SceneManager.loadedScene);
		Wait(0.2f);
		Assert.Equal("MainMenu", SceneManager.loadedScene);
	}

	[Fact]
	public void MenuOpensAndClosesItsScreensAndQuits()
	{
		Load("MainMenu");
		var menu = Script<MainMenuScript>();
		menu.ExitBtn();
		Assert.True(Active("exitScreen"));
		menu.NoExit();
		Assert.False(Active("exitScreen"));
		menu.SettingBtn();
		Assert.True(Active("settingScreen"));
		menu.Close(Find("settingScreen"));
		Assert.False(Active("settingScreen"));
		menu.ExitBtn();
		menu.YesExit();
		// The stub Application records the quit in a flag instead of closing.
		Assert.True(Application.quitCalled);
		menu.PlayBtn();
		Wait(0.1f);
		Assert.Equal("LevelSelection", SceneManager.loadedScene);
	}

	[Theory]
	[InlineData(-1, 1, 0, 1)]
	[InlineData(0, 0, 1, 0)]
	[InlineData(1, 1, 0, 1)]
	public void SoundButtonTogglesTheSavedSetting(int saved, int atStart, int afterPress, int afterSecond)
	{
		// -1 leaves Sound unsaved, and the menu then starts with sound on. Each press flips the
		// saved value, the mute of every AudioSource and the button sprite.
		if (saved >= 0) PlayerPrefs.SetInt("Sound", saved);
		Load("MainMenu");
		var menu = Script<MainMenuScript>();
		foreach (int expected in new[] { atStart, afterPress, afterSecond })
		{
			Assert.Equal(expected, PlayerPrefs.GetInt("Sound"));
			Assert.All(Object.FindObjectsOfType<AudioSource>(), s => Assert.Equal(expected == 0, s.mute));
			Assert.Equal(expected == 0 ? "offSound" : "onSound", menu.soundBtn.sprite.name);
			menu.SoundBtn();
		}
	}

	[Theory]
	[InlineData("LevelSelection")]
	[InlineData("LevelScroller")]
	[InlineData("Level1")]
	public void EachSceneAppliesTheSavedSoundOff(string scene)
	{
		PlayerPrefs.SetInt("Sound", 0);
		Load(scene);
		Wait(0.1f);
		Assert.All(Object.FindObjectsOfType<AudioSource>(), s => Assert.True(s.mute));
		// In Level1, sound off also disables the car's VehicleAudio.
		if (scene == "Level1") Assert.False(Find("Car0").GetComponent<EVP.VehicleAudio>().enabled);
	}

	[Theory]
	[InlineData(0, true, false)]
	[InlineData(1, false, false)]
	[InlineData(2, false, true)]
	public void ControlLayoutChosenInTheMenuOrInPlay(int layout, bool wheels, bool buttons)
	{
		Load("MainMenu");
		Script<MainMenuScript>().ChangeControl(layout);
		Level(0);
		Assert.Equal(new[] { wheels, wheels, buttons, buttons }, new[] { "steering1", "steering2", "buttons", "buttons1" }.Select(Active));
		// (layout + 1) % 3 maps 0 to 1, 1 to 2 and 2 to 0, so only layout 1 ends on the button
		// controls.
		Script<VehicleInput>().ChangeControl((layout + 1) % 3);
		Assert.Equal(layout == 1, Active("buttons"));
	}

	[Fact]
	public void LinksOpenTheirAddressesAndRemoveAdsHides()
	{
		Load("MainMenu");
		var menu = Script<MainMenuScript>();
		menu.RateUs();
		menu.MoreApps();
		menu.GameClick("market://details?id=other.game");
		Level(0);
		// Likeit opens the same rate-us address as the menu's RateUs, so it appears twice in the
		// printed list.
		Script<DialogueManager>().Likeit();
		Script<DialogueManager>().OpenLink("https://example.com/page");
		Assert.Equal(new[] { AGameUtils.rateUsAddress, AGameUtils.moreAppsAddress, "market://details?id=other.game", AGameUtils.rateUsAddress, "https://example.com/page" },
			Printed.Split('\n').Where(l => l.StartsWith("OpenURL ")).Select(l => l.Substring(8).Trim()));
		Load("MainMenu");
		Wait(0.1f);
		Assert.True(Active("removeAds"));
		// The button hides within a few frames of the pref changing, without a reload.
		PlayerPrefs.SetInt("RemoveAds", 1);
		Wait(0.1f);
		Assert.False(Active("removeAds"));
	}

	[Fact]
	public void SelectionPlaysThePickedLevelAndGoesBack()
	{
		// Locked 2 makes level 2 playable, so the next button shows and the lock image does not.
		PlayerPrefs.SetInt("Locked", 2);
		Load("LevelSelection");
		var selection = Script<LevelSelectionScript>();
		selection.ModeSelect(0);
		Assert.True(Active("ToolsBus"));
		Assert.Equal("Objective of level 0", Text("TextAreaObj"));
		selection.SelectLevel(2);
		Assert.Equal("LevelImg2", selection.Img.sprite.name);
		Assert.Equal("Objective of level 2", Text("TextAreaObj"));
		Assert.True(Active("NexttBtn") && !Active("lockImg"));
		selection.NextBtn();
		Wait(0.1f);
		Assert.Equal("Level1", SceneManager.loadedScene);
		Assert.Equal("Objective of level 2", Text("TextObj"));
		Assert.True(Active("Level2"));
		Load("LevelSelection");
		Script<LevelSelectionScript>().BackBtn();
		Wait(0.1f);
		Assert.Equal("MainMenu", SceneManager.loadedScene);
	}

	[Theory]
	[InlineData(0, "Locked", 1, 1, true)]
	[InlineData(0, "Locked", 1, 2, false)]
	[InlineData(1, "LockedNew", 1, 6, true)]
	[InlineData(1, "LockedNew", 1, 7, false)]
	[InlineData(1, "LockedNew", 0, 5, true)]
	public void SelectionLocksPastTheModesUnlockedLevel(int mode, string key, int unlocked, int level, bool open)
	{
		// Mode 1 starts at level 5 and opens a level when it is no more than LockedNew levels past
		// 5: 6 at LockedNew 1, 5 at LockedNew 0, but not 7.
		PlayerPrefs.SetInt(key, unlocked);
		Load("LevelSelection");
		var selection = Script<LevelSelectionScript>();
		selection.ModeSelect(mode);
		Assert.Equal(mode == 0 ? "Objective of level 0" : "Objective of level 5", Text("TextAreaObj"));
		selection.SelectLevel(level);
		Assert.Equal(open, Active("NexttBtn"));
		Assert.Equal(!open, Active("lockImg"));
	}

	[Fact]
	public void ScrollerSnapsToTheNearestButtonAndPlaysIt()
	{
		Load("LevelScroller");
		var scroller = Script<ScrollerHandler>();
		scroller.StartDrag();
		// Buttons sit 400 units apart, so button 3 is at -1200. A drag ending at -1150 snaps there
		// within two seconds, and only button 3 becomes interactable with its lock raised.
		scroller.panel.anchoredPosition = new Vector2(-1150, 0);
		scroller.EndDrag();
		Wait(2);
		Assert.InRange(scroller.panel.anchoredPosition.x, -1201, -1199);
		Assert.Equal(3, ScrollerHandler.LevelNumber);
		Assert.Equal("dot3", scroller.Dot.sprite.name);
		for (int i = 0; i < 10; i++)
		{
			Assert.Equal(i == 3, scroller.btn[i].interactable);
			Assert.Equal(i == 3, scroller.btn[i].GetComponent<Animator>().GetBool("Up"));
			Assert.Equal(i == 3, scroller.locks[i].GetComponent<Animator>().GetBool("Up"));
		}
		scroller.Next();
		Wait(0.1f);
		Assert.Equal("Level1", SceneManager.loadedScene);
		Assert.Equal("Objective of level 3", Text("TextObj"));
		Load("LevelScroller");
		Script<ScrollerHandler>().Back();
		Wait(0.1f);
		Assert.Equal("MainMenu", SceneManager.loadedScene);
	}

	[Fact]
	public void ScrollerLowersTheLockOfAButtonThatLeavesTheCentre()
	{
		Load("LevelScroller");
		var scroller = Script<ScrollerHandler>();
		// At -2400 button 6 is centred and its lock is up; at -2800 button 7 is centred and the
		// lock of 6 is set Down.
		scroller.panel.anchoredPosition = new Vector2(-2400, 0);
		Wait(0.1f);
		Assert.True(scroller.locks[6].GetComponent<Animator>().GetBool("Up"));
		scroller.panel.anchoredPosition = new Vector2(-2800, 0);
		Wait(0.1f);
		Assert.False(scroller.locks[6].GetComponent<Animator>().GetBool("Up"));
		Assert.True(scroller.locks[6].GetComponent<Animator>().GetBool("Down"));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(2)]
	public void ScrollerShowsLocksPastTheUnlockedLevel(int unlocked)
	{
		PlayerPrefs.SetInt("Locked", unlocked);
		Load("LevelScroller");
		// Locks show only past the saved level, so Locked 0 leaves only button 0 open.
		for (int i = 0; i < 10; i++) Assert.Equal(i > unlocked, Script<ScrollerHandler>().locks[i].activeSelf);
	}
}
