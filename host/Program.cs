using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start: does Unity's part and no more. It creates the boot scene's one object, runs the frame loop at
    /// 30 frames a second for --seconds N (default 20), then quits, so the game saves.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            int index = Array.IndexOf(args, "--seconds");
            float seconds = index >= 0 && index + 1 < args.Length ? float.Parse(args[index + 1]) : 20f;

            new GameObject("GameManager").AddComponent<Controllers.GameManager>();
            for (int frame = 0; frame < seconds * 30; frame++)
            {
                EngineLoop.Step(1f / 30f);
            }
            EngineLoop.Quit();
        }
    }
}
