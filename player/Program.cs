// The start program: registers the scene builders, loads level 0 (or the one given) and takes
// commands on standard input, one a line, until "quit" or the end of the input.
using System;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		Scenes.RegisterAll();
		Host.LoadLevel(args.Length > 0 ? int.Parse(args[0]) : 0);
		Commands.Run("frames 2");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Commands.Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
		return 0;
	}
}
