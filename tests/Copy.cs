// A copy of the start program in its own process, with its own preferences file and link ports,
// driven by its commands; for the two-device game.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

public sealed class Copy : IDisposable
{
	readonly Process mProcess;
	readonly List<string> mLines = new List<string>();
	readonly string mPrefs = Path.Combine(Path.GetTempPath(), "pool-copy-" + Guid.NewGuid() + ".txt");

	public Copy(int port, int peerPort)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"));
		start.RedirectStandardInput = start.RedirectStandardOutput = true;
		start.UseShellExecute = false;
		start.Environment["POOL_PREFS"] = mPrefs;
		start.Environment["POOL_LINK_PORT"] = port.ToString();
		start.Environment["POOL_PEER_PORT"] = peerPort.ToString();
		mProcess = Process.Start(start);
		mProcess.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (mLines) { mLines.Add(e.Data); Monitor.PulseAll(mLines); } };
		mProcess.BeginOutputReadLine();
	}

	// Runs the commands and returns what they printed; "level" marks the end.
	public List<string> Run(params string[] commands)
	{
		int start;
		lock (mLines)
			start = mLines.Count;
		foreach (string command in commands)
			mProcess.StandardInput.WriteLine(command);
		mProcess.StandardInput.WriteLine("level");
		lock (mLines)
		{
			DateTime end = DateTime.Now.AddSeconds(60);
			while (true)
			{
				int marker = mLines.FindIndex(start, l => Regex.IsMatch(l, @"^level \d+$"));
				if (marker >= 0)
					return mLines.GetRange(start, marker - start + 1);
				if (DateTime.Now > end)
					throw new TimeoutException(string.Join("\n", mLines));
				Monitor.Wait(mLines, 1000);
			}
		}
	}

	// The value that a "field" or "pref" command prints.
	public string Ask(string command)
	{
		string line = Run(command)[0];
		return line.Substring(line.IndexOf("= ") + 2);
	}

	public int Level
	{
		get
		{
			List<string> lines = Run();
			return int.Parse(lines[lines.Count - 1].Substring(6));
		}
	}

	// How often the program printed the line.
	public int Times(string line) { lock (mLines) return mLines.FindAll(l => l == line).Count; }

	public void Dispose()
	{
		if (!mProcess.HasExited)
		{
			mProcess.StandardInput.WriteLine("quit");
			if (!mProcess.WaitForExit(5000))
				mProcess.Kill();
		}
		File.Delete(mPrefs);
	}
}
