// The start: does the engine player's part. Registers a builder for every scene name the game
// loads, loads the first scene (Home, or the one named on the command line), runs frames and
// reads the commands `wait S`, `Type.Method [arg]`, `tap NAME` and `look` from standard input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Scenes.RegisterAll();
			Start(args.Length > 0 ? args[0] : "Home");
			string line;
			while ((line = Console.ReadLine()) != null) {
				Commands.Execute(line);
			}
		}

		/// <summary>Loads the first scene and runs its first frames.</summary>
		public static void Start(string scene)
		{
			SceneManager.LoadScene(scene);
			EngineLoop.Frame();
		}
	}
}
