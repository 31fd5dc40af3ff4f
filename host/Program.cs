// Plays Unity's part on the phone: starts the game (GameStart builds the first scene), runs its frames at a fixed
// step and takes the player's commands from standard input (Commands).
//   dotnet run --project host [-- --prefs FILE] [--settings FILE] < commands.txt
using System;
using System.IO;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string prefs = Environment.GetEnvironmentVariable("HOST_PREFS");
            string settings = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--prefs")
                {
                    prefs = args[++i];
                }
                else if (args[i] == "--settings")
                {
                    settings = args[++i];
                }
            }
            if (string.IsNullOrEmpty(prefs))
            {
                prefs = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
            }

            Console.WriteLine("[host] prefs " + prefs + "; " + Commands.Help);
            GameStart.Boot(prefs, settings);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Commands.Run(line))
                {
                    break;
                }
            }
            if (!UnityEngine.EngineHost.QuitRequested)
            {
                UnityEngine.EngineHost.Quit();
            }
            Console.WriteLine("[host] " + UnityEngine.EngineHost.Exceptions.Count + " exception(s)");
            GameStart.StepLog.Stop();
            return 0;
        }
    }
}
