using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the example starts it: the boot scene, then frames.
/// </summary>
public static class Play {
	public static string DataPath;

	/// <summary>Starts the game at MainMenu; setup runs first, as the saved state of a player.</summary>
	public static void Boot(Action setup = null) {
		Host.Reset();
		DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
		GameScenes.Register();
		if (setup != null) setup();
		Load("Game");
		Host.Frame();
	}

	public static void Load(string scene) {
		SceneManager.LoadScene(scene);
		Host.Frame();
	}

	public static void Frames(int count = 1) {
		for (int i = 0; i < count; i++) Host.Frame();
	}

	public static void Wait(float seconds) {
		for (float t = 0; t < seconds; t += 0.05f) Host.Frame(0.05f);
	}

	/// <summary>What the code prints to the console while it runs.</summary>
	public static string Output(Action action) {
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>The live component of that type, on an active object or not.</summary>
	public static T Find<T>() where T : Component {
		return Host.Objects.Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
	}
}
