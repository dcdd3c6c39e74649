using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: plays the host for the game. Builds the main menu, runs the engine stand-in's frame
/// loop and reads one command a line; after each it prints what the last frame drew and any level
/// load (what the scripts log is printed as they log it).
/// </summary>
static class Program
{
	const string Usage = "commands: click X Y [BUTTON] | move X Y | key NAME | hold NAME | release NAME | wait SECONDS | quit"
		+ "\n  (X Y are pixels from the screen's top left, as the drawn rects are printed; NAME is a Unity KeyCode)";

	static int loadsShown;

	static void Main()
	{
		Host.Reset();
		Host.Scene("Menu", () => MenuScene.Build(false));
		Host.Load("Menu");
		Host.Step();
		Console.WriteLine(Usage);
		Report();
		string line;
		while (!Host.Quit && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			try
			{
				switch (w[0])
				{
					case "click": Host.Click(Number(w[1]), Number(w[2]), w.Length > 3 ? int.Parse(w[3]) : 0); Host.Step(); break;
					case "move": Host.MoveMouse(Number(w[1]), Number(w[2])); Host.Step(); break;
					case "key": Host.Press(Key(w[1])); Host.Step(); break;
					case "hold": Host.Hold(Key(w[1]), true); Host.Step(); break;
					case "release": Host.Hold(Key(w[1]), false); Host.Step(); break;
					case "wait": Host.Run(Number(w[1])); break;
					case "quit": return;
					default: Console.WriteLine(Usage); continue;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine(Usage);
				continue;
			}
			Report();
		}
		if (Host.Quit) Console.WriteLine("the game quit");
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static KeyCode Key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s, true); }

	static void Report()
	{
		for (; loadsShown < Host.Loads.Count; loadsShown++) Console.WriteLine("loaded level \"" + Host.Loads[loadsShown] + "\"");
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "-- frame {0}, {1:0.00} s, level \"{2}\", drawn:", Time.frameCount, Time.time, Application.loadedLevelName));
		foreach (GuiItem item in Host.Drawn) Console.WriteLine("  " + item);
	}
}
