using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// SaveManager and the game's singletons are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new temporary save folder, with SaveManager's cached data dropped, for each test.</summary>
static class Fresh
{
	public static string SaveFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "foodstall-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
		Reload();
		return folder;
	}

	/// <summary>Makes SaveManager read the save file again, as a new run of the game would.</summary>
	public static void Reload()
	{
		typeof(SaveManager).GetField("myGameData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(SaveManager).GetField("isDataLoaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	/// <summary>The scene that the start builds, after Play and 0.7 s: the first day has begun.</summary>
	public static GameScene Playing()
	{
		GameScene scene = GameScene.Build();
		Assert.True(scene.Command("play"));
		Engine.Wait(0.7f);
		return scene;
	}
}
