// The start: does the engine's host part (prefs file, screen, platform, scenes) and plays the game
// from commands on standard input, one a line (see the README).
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	static int logShown;

	public static void Main()
	{
		Host.PrefsPath = Path.Combine(Directory.GetCurrentDirectory(), "game.prefs");
		Host.SetScreen(800, 480);
		Host.Platform = RuntimePlatform.Android;
		Scenes.Register();
		Application.LoadLevel("MainMenu");
		Host.Frame(); // the first frame, drawn before the first command

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			string rest = line.Trim().Substring(w[0].Length).Trim();
			switch (w[0])
			{
				case "click": Host.Click(rest); UntilDrawn(); break;
				case "type": Host.TypeText(rest); UntilDrawn(); break;
				case "slide": Host.Slide(Number(w[1])); UntilDrawn(); break;
				case "key":
					KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
					Host.KeyDown(key);
					Host.Frames(w.Length > 2 ? int.Parse(w[2]) : 1);
					Host.KeyUp(key);
					break;
				case "axis": Host.SetAxis(w[1], Number(w[2])); break;
				case "touch":
					Host.TouchBegin(0, new Vector2(Number(w[1]), Number(w[2])));
					Host.Frames(w.Length > 3 ? int.Parse(w[3]) : 1);
					Host.TouchEnd(0);
					Host.Frame(); // the lift, seen before the next touch begins
					break;
				case "frames": Host.Frames(int.Parse(w[1])); break;
				case "pause": Host.AppPause(true); break;
				case "resume": Host.AppPause(false); break;
				case "screen": Screen(); break;
				case "quit": return;
				default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// A click, a typed text or a slide is taken by the next control drawn: run frames until the
	// screen shows the result, at most five.
	static void UntilDrawn()
	{
		string before = string.Join("\n", Host.Screen);
		for (int i = 0; i < 5; i++)
		{
			Host.Frame();
			if (string.Join("\n", Host.Screen) != before)
				break;
		}
	}

	static void Screen()
	{
		Console.Write(Host.DescribeScreen());
		for (; logShown < Host.Log.Count; logShown++)
			Console.WriteLine("log: " + Host.Log[logShown]);
		Console.WriteLine("--");
	}
}
