using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as the player starts the game: the player's scenes, fresh PlayerPrefs in a file of
/// its own, and what the game prints kept for the test. Statics start as they would in a new run.
/// </summary>
public abstract class Play
{
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "crane-parking-test-prefs.txt");
	readonly StringWriter printed = new StringWriter();

	protected Play()
	{
		Scenes.Register();
		File.Delete(prefs);
		PlayerPrefs.path = prefs;
		Console.SetOut(printed);
		Time.timeScale = 1;
		Application.quitCalled = false;
		VehicleInput.race = VehicleInput.reverse = VehicleInput.brake = VehicleInput.steer = 0;
		ScrollerHandler.LevelNumber = LevelSelectionScript.current_level = Parking.collideValue = 0;
		GameController.FromGp = RewardedVideo.isRewardLoaded = false;
	}

	/// <summary>The player's own start: the load, then the scene's first frame.</summary>
	protected static void Load(string scene)
	{
		Assert.True(Program.Start(scene));
	}

	/// <summary>Level1 at the given level; closing the objective dialogue lets time run.</summary>
	protected static void Level(int level, bool closeDialogue = true)
	{
		ScrollerHandler.LevelNumber = level;
		Load("Level1");
		if (closeDialogue) Script<DialogueManager>().Close(Find("DialogueScreen"));
		Wait(0.1f);
	}

	protected static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 30); i++) SceneManager.Step(1 / 30f);
	}

	protected static GameObject Find(string name) { return SceneManager.objects.First(o => o.name == name); }
	protected static bool Active(string name) { return Find(name).activeInHierarchy; }
	protected static T Script<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	protected static string Text(string name) { return Find(name).GetComponent<UnityEngine.UI.Text>().text; }
	protected string Printed { get { return printed.ToString(); } }
	protected int Count(string line) { return Printed.Split('\n').Count(l => l.Trim() == line); }
}
