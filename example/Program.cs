// The start: builds the first scene, loads scnStation (or the scene named by the one optional
// argument) and plays the typed commands, one a line, until the input ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		UnityEngine.Random.seed = Environment.TickCount;
		Scenes.Boot(args.Length > 0 ? args[0] : GD.SCN_STATION);
		Commands.Frame();
		Commands.Frame();
		Console.WriteLine("Commands: click NAME, press NAME, release NAME, key Escape|Home, tap X Y, drag X1 X2, hit A B, wait SECONDS, show");
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Commands.Run(line);
		}
	}
}
