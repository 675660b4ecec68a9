using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene and reads one command a line from standard input, echoing each,
/// until quit, the end of the input or the game quitting itself. An optional argument seeds the
/// random numbers.
/// </summary>
public static class Program {
	public static int Main(string[] args) {
		int seed;
		if (args.Length > 0 && int.TryParse(args[0], out seed)) UnityEngine.Random.seed = seed;
		Console.WriteLine("data folder: {0}", Application.persistentDataPath);
		Console.WriteLine(Scene.Help);
		var scene = Scene.Build();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0) continue;
			Console.WriteLine("> " + line);
			if (line == "quit") break;
			scene.Execute(line);
		}
		Console.WriteLine(Engine.QuitRequested ? "The game quit." : "Bye.");
		return 0;
	}
}
