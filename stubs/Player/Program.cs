// Stands in for the host's part of the game (the player executable): creates what the first
// scene holds, starts the game's server stand-in, and runs frames, driven by an optional script:
//   frames N    run N frames
//   tap X Y     a finger down and up at that point (1200 x 720, top-left origin)
//   key NAME    a press of the device's system key of that name (BACK), told to the game as the device tells it
//   screen      print what the last frame drew
//   quit        quit the game
// Without a script it runs until the game quits or FRAME_LIMIT frames have passed.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	private const int FRAME_LIMIT = 3600;

	public static int Main(string[] args)
	{
		GameServerStandIn.GameServer server = new GameServerStandIn.GameServer();
		server.Start(IPManager.Instance().GetDirHostPort());

		// The first scene: the loader that the main object looks up, the object that takes the
		// device's callbacks, then the main object.
		new GameObject("MainMenuLoader").AddComponent<StandaloneLoader>();
		new GameObject("UiCommunicator").AddComponent<UiCommunicator>();
		new GameObject("HotBloodRacing").AddComponent<HotBloodRacing>();
		EngineHost.RunFrames(1);

		if (args.Length == 0)
		{
			EngineHost.RunFrames(FRAME_LIMIT);
		}
		else
		{
			foreach (string line in File.ReadAllLines(args[0]))
			{
				string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0 || words[0].StartsWith("#"))
					continue;
				Console.WriteLine("> " + line.Trim());
				switch (words[0])
				{
					case "frames": EngineHost.RunFrames(int.Parse(words[1])); break;
					case "tap": EngineHost.Tap(float.Parse(words[1]), float.Parse(words[2])); EngineHost.RunFrames(2); break;
					case "key": EngineHost.Key(words[1]); EngineHost.RunFrames(1); break;
					case "screen": foreach (DrawCall draw in EngineHost.Draws) Console.WriteLine("  " + draw); break;
					case "quit": Application.Quit(); EngineHost.RunFrames(1); break;
					default: Console.WriteLine("unknown command: " + words[0]); break;
				}
				if (EngineHost.QuitRequested)
					break;
			}
		}
		server.Stop();
		return 0;
	}
}
