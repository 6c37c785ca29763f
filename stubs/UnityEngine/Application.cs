// Stands in for the engine's Application: the running player (level loads at the end of the
// frame, quitting, the data folder from GAME_DATA_PATH, default ./GameData).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // Level names in the order they were first loaded; a name's place is its index.
        private static readonly List<string> sLevels = new List<string>();
        private static string sPendingName;
        private static int sPendingIndex;
        internal static bool sLevelPending;

        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; } = "";
        public static bool isLoadingLevel { get { return sLevelPending; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                return Path.GetFullPath(string.IsNullOrEmpty(path) ? "GameData" : path);
            }
        }

        public static void LoadLevel(string name)
        {
            int index = sLevels.IndexOf(name);
            if (index < 0)
            {
                sLevels.Add(name);
                index = sLevels.Count - 1;
            }
            sPendingName = name;
            sPendingIndex = index;
            sLevelPending = true;
        }

        internal static void FinishLevelLoad()
        {
            loadedLevel = sPendingIndex;
            loadedLevelName = sPendingName;
        }

        // The player stops at the end of this frame; the scripts hear OnApplicationQuit.
        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }

        internal static void Reset()
        {
            sLevels.Clear();
            sPendingName = null;
            sPendingIndex = 0;
            sLevelPending = false;
            loadedLevel = 0;
            loadedLevelName = "";
            targetFrameRate = -1;
            runInBackground = false;
        }
    }
}
