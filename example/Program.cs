using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: loads a scene and reads one command a line, as a player would play.
/// Options: --platform WindowsPlayer|Android, --seed N, --level 0|1, --screen WIDTHxHEIGHT.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		int level = 0;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			switch (args[i]) {
				case "--platform": Application.platform = Enum.Parse<RuntimePlatform>(args[i + 1]); break;
				case "--seed": UnityEngine.Random.InitState(int.Parse(args[i + 1])); break;
				case "--level": level = int.Parse(args[i + 1]); break;
				case "--screen":
					string[] size = args[i + 1].Split('x');
					Screen.width = int.Parse(size[0]);
					Screen.height = int.Parse(size[1]);
					break;
				default: throw new ArgumentException("unknown option: " + args[i]);
			}
		}
		Scenes.Register();
		Engine.LoadLevel(level);
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			try {
				string answer = Commands.Run(line.Trim());
				if (answer.Length > 0) Console.WriteLine(answer);
			}
			catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}
}
