using System;
using System.Globalization;
using UnityEngine;

// The host's part: loads the game's scene 0, runs the engine stand-in's frames at 1/60 s for the
// seconds given on the command line (3 by default), then sends pause and quit.
public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 3f;
        MainScene.Load();
        EngineHost.Run(seconds, 1f / 60f);
        EngineHost.SendApplicationPause(true);
        EngineHost.SendApplicationQuit();
    }
}
