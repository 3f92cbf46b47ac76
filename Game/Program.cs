using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene, then reads one command a line from standard input and prints the
/// screen after each, until quit or the end of input.
/// </summary>
public static class Program
{
	public static void Main()
	{
		GameScene scene = GameScene.Build();
		Console.Write(Engine.Screen());
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Console.WriteLine("> " + line);
			scene.Command(line);
			Console.Write(Engine.Screen());
		}
	}
}
