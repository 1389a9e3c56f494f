using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class IntroTests
{
	[Fact]
	public void PairsAppearOnTimeThenTheMenuLoads()
	{
		SceneManager.buildScenes.Clear();
		AnimController intro = null;
		SceneManager.buildScenes.Add(new System.Collections.Generic.KeyValuePair<string, System.Action>("Splash", () =>
		{
			intro = new GameObject("Splash").AddComponent<AnimController>();
			intro.anim = new GameObject("anim").AddComponent<Animator>();
			intro.anim.enabled = false;
			intro.txt = new GameObject("txt");
			intro.dots = Enumerable.Range(0, 4).Select(i => new GameObject("dot" + i)).ToArray();
			intro.buttons = Enumerable.Range(0, 4).Select(i => new GameObject("button" + i)).ToArray();
			foreach (GameObject o in intro.dots.Concat(intro.buttons).Append(intro.txt)) o.SetActive(false);
		}));
		SceneManager.buildScenes.Add(new System.Collections.Generic.KeyValuePair<string, System.Action>("MainMenu", () => { }));
		SceneManager.LoadScene(0);
		SceneManager.Step(0);
		float[] times = { 1.5f, 2.3f, 3.1f, 3.9f };
		float now = 0;
		for (int pair = 0; pair < 4; pair++)
		{
			for (; now < times[pair] - 0.05f; now += 1 / 30f) SceneManager.Step(1 / 30f);
			Assert.False(intro.dots[pair].activeSelf || intro.buttons[pair].activeSelf);
			for (; now < times[pair] + 0.15f; now += 1 / 30f) SceneManager.Step(1 / 30f);
			Assert.True(intro.dots[pair].activeSelf && intro.buttons[pair].activeSelf);
		}
		Assert.True(intro.anim.enabled && intro.txt.activeSelf);
		for (; now < 5.6f; now += 1 / 30f) SceneManager.Step(1 / 30f);
		Assert.Equal("MainMenu", SceneManager.loadedScene);
	}
}
