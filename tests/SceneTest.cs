using System;
using System.IO;
using System.Linq;
using Xunit;

// The engine's stand-in and the game keep their scene in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays on the scene that the start builds, pressing buttons by the start's commands;
/// what the speaker plays is read from standard output.
/// </summary>
public abstract class SceneTest : IDisposable {
	protected readonly Scene scene = Scene.Build();
	protected readonly StringWriter speaker = new StringWriter();
	private readonly TextWriter console = Console.Out;

	protected SceneTest() {
		Console.SetOut(speaker);
	}

	protected GameController Game { get { return scene.gameController; } }

	/// <summary>
	/// Runs the commands in order and returns the screen after the last.
	/// </summary>
	protected string Do(params string[] commands) {
		string screen = null;
		foreach (string command in commands) {
			screen = scene.Command(command);
		}
		return screen;
	}

	/// <summary>
	/// Starts a game of five and registers every player, which opens the game screen.
	/// </summary>
	protected string StartAndRegister() {
		string screen = Do("start");
		foreach (Player player in Game.currentPlayers) {
			screen = Do("hold", "wait 1.2", "ok");
		}
		return screen;
	}

	/// <summary>
	/// The cells of a numbered row of a list on the screen.
	/// </summary>
	protected static string[] Row(string screen, int row) {
		return screen.Split('\n').Single(line => line.StartsWith(row + ": ")).Substring(3).Split(" | ");
	}

	protected static string Sign(Player player) {
		return "<" + player.Image.name + ">";
	}

	public void Dispose() {
		Console.SetOut(console);
		UnityEngine.Object.Destroy(scene.root);
	}
}
