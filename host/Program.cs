// Options: --data <folder> --server <url> --seed <n> --location <lat>,<lon> --level <name>
// Commands, from the arguments or else standard input: wait <s>, tap <path>, press <path>,
// release <path>, drag <dx> <dy>, draw <x> <y> <x> <y> ..., show [path], click <text>,
// type <text>, hold <key> ..., quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public static class Program
{
	static readonly string[] Commands = { "wait", "tap", "press", "release", "drag", "draw", "show", "click", "type", "hold", "quit" };

	public static int Main(string[] args)
	{
		Settings settings = new Settings();
		List<string> words = new List<string>();
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--data": settings.DataFolder = args[++i]; break;
				case "--server": settings.Server = args[++i]; break;
				case "--seed": settings.Seed = int.Parse(args[++i]); break;
				case "--level": settings.Level = args[++i]; break;
				case "--location": settings.Location = args[++i].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray(); break;
				default: words.Add(args[i]); break;
			}
		}
		Game.Start(settings);
		if (words.Count > 0) Run(words);
		else
		{
			string line;
			while ((line = Console.ReadLine()) != null)
				if (!Run(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).ToList())) break;
		}
		return 0;
	}

	// Runs the commands in words; false once "quit" is met.
	static bool Run(List<string> words)
	{
		for (int i = 0; i < words.Count; i++)
		{
			switch (words[i])
			{
				case "wait": Game.Wait(float.Parse(words[++i], CultureInfo.InvariantCulture)); break;
				case "tap": Game.Tap(words[++i]); break;
				case "press": Game.Press(words[++i]); break;
				case "release": Game.Release(words[++i]); break;
				case "drag": Game.Drag(float.Parse(words[++i], CultureInfo.InvariantCulture), float.Parse(words[++i], CultureInfo.InvariantCulture)); break;
				case "draw":
					List<float> points = new List<float>();
					float value;
					while (i + 1 < words.Count && float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out value)) { points.Add(value); i++; }
					Game.Draw(points);
					break;
				case "show":
					string path = i + 1 < words.Count && !Commands.Contains(words[i + 1]) ? words[++i] : null;
					Console.Write(Game.Show(path));
					break;
				case "click": DemoLevels.Click(words[++i]); break;
				case "type": DemoLevels.Type(words[++i]); break;
				case "hold": i = DemoLevels.Hold(words, i); break;
				case "quit": return false;
				default: Console.WriteLine("unknown command: " + words[i]); break;
			}
		}
		return true;
	}
}
