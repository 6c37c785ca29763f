using System;
using System.IO;
using System.Reflection;
using UnityEngine;

// The game as the host starts it, for the tests: a fresh engine, fresh managers and a fresh folder
// for the saved settings.
public static class TestGame
{
	// Every manager of the game starts anew: the Singleton<T> ones and those that keep their own
	// static instance.
	public static void ResetManagers()
	{
		foreach (Type type in typeof(GameCtrlManager).Assembly.GetTypes())
		{
			if (type.ContainsGenericParameters)
				continue;
			for (Type b = type.BaseType; b != null; b = b.BaseType)
			{
				if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>))
					b.GetField("mInstance_", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			}
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (field.Name.StartsWith("mInstance") && field.FieldType == type)
					field.SetValue(null, null);
			}
		}
	}

	// A clean slate with its own saved-data folder, which the caller hands back to End.
	public static string Begin()
	{
		string dataPath = Path.Combine(Path.GetTempPath(), "GameTests_" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
		EngineHost.Reset();
		ResetManagers();
		return dataPath;
	}

	public static void End(string dataPath)
	{
		EngineHost.Reset();
		ResetManagers();
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		if (Directory.Exists(dataPath))
			Directory.Delete(dataPath, true);
	}

	// The first scene as the host makes it, run until the main menu is up.
	public static void Start()
	{
		new GameObject("MainMenuLoader").AddComponent<StandaloneLoader>();
		new GameObject("UiCommunicator").AddComponent<UiCommunicator>();
		new GameObject("HotBloodRacing").AddComponent<HotBloodRacing>();
		EngineHost.RunFrames(10);
	}
}
