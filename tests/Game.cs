// Starts a level as the start program does, with its own preferences file, and keeps what the game prints.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test's constructor points POOL_PREFS at a new temporary file, clears Host and sends
/// everything the game prints into Output. It also fixes the screen at 1024x768, the random seed at
/// 7 and the store's answer to unpaid, so every test starts alike.
/// </summary>
public abstract class Game : IDisposable
{
	protected readonly List<string> Output = new List<string>();
	readonly string mPrefs = Path.Combine(Path.GetTempPath(), "pool-test-" + Guid.NewGuid() + ".txt");

	protected Game()
	{
		// PlayerPrefs reloads whenever this path differs from the one it last read, so a test
		// never sees another test's stored values.
		Environment.SetEnvironmentVariable("POOL_PREFS", mPrefs);
		Host.Reset();
		Host.Output = Output.Add;
		UnityEngine.Screen.SetResolution(1024, 768, false);
		UnityEngine.Random.seed = 7;
		ExternalInterfaceHandler.Instance.AnswerPurchasesForTest(false);
		Scenes.RegisterAll();
	}

	public void Dispose()
	{
		Host.Reset();
		File.Delete(mPrefs);
	}

	protected void Start(int level)
	{
		Host.LoadLevel(level);
		// Two frames after the load let the first screen settle before commands run.
		Host.Frames(2);
	}

	protected void Run(params string[] commands)
	{
		foreach (string command in commands)
			Commands.Run(command);
	}

	protected string Screen { get { return Commands.CurrentScreen(); } }
	protected string Pref(string key) { return Commands.Pref(key); }
	protected object Field(string obj, string component, string field) { return Commands.Field(Commands.Find(obj), component, field); }
	protected bool Printed(string line) { return Output.Contains(line); }
}
