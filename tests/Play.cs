using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does: fresh statics, the example's scene, a data folder of the
/// test's own, and the console captured.
/// </summary>
public sealed class Play : IDisposable {
	public readonly string DataPath;
	public Scene Scene;
	private readonly StringWriter _log = new StringWriter();
	private readonly TextWriter _console = Console.Out;

	public Play(int seed = 1) {
		DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
		Console.SetOut(_log);
		Start(seed);
	}

	/// <summary>
	/// A new start in the same data folder, as when the game is opened again.
	/// </summary>
	public void Start(int seed = 1) {
		Engine.Reset(typeof(Vallarix).Assembly, typeof(Engine).Assembly);
		UnityEngine.Random.seed = seed;
		Scene = Scene.Build();
	}

	public void Run(params string[] commands) {
		foreach (var command in commands) Scene.Execute(command);
	}

	public string Log {
		get { return _log.ToString(); }
	}

	public string Text(string labelName) {
		return Scene.Find<UILabel>(labelName).text;
	}

	public bool IsActive(string name) {
		return Scene.Find(name).activeInHierarchy;
	}

	public void Dispose() {
		Console.SetOut(_console);
		Directory.Delete(DataPath, true);
	}
}
