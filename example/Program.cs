using System;

/// <summary>
/// The start: builds the scene, then reads one command a line from standard input and prints the
/// screen after each. The commands are the labels of the buttons on screen, such as "start", and
/// "hold" / "release" for the fingerprint, "check ROW", "drag ROOM SLOT ROOM SLOT" and "wait SECONDS".
/// </summary>
public static class Program {
	public static void Main() {
		Scene scene = Scene.Build();
		Console.Write(scene.Screen());
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			Console.Write(scene.Command(line));
		}
	}
}
