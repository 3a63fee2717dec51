using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start: does Unity's part and no more. It creates the boot scene's one object, runs the frame loop at
    /// 30 frames a second for --seconds N (default 20), then quits, so the game saves. --accept-privacy-policy is
    /// the player's tap on the privacy policy's OK.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            int index = Array.IndexOf(args, "--seconds");
            float seconds = index >= 0 && index + 1 < args.Length ? float.Parse(args[index + 1]) : 20f;

            new GameObject("GameManager").AddComponent<Controllers.GameManager>();
            if (Array.IndexOf(args, "--accept-privacy-policy") >= 0)
            {
                GameObject.FindObjectOfType<UI.GameUi.GameDialogs.UiAcceptPrivacyPolicyDialog>()?.OkButton.SendMessage("OnClick");
            }
            for (int frame = 0; frame < seconds * 30; frame++)
            {
                EngineLoop.Step(1f / 30f);
            }
            EngineLoop.Quit();
        }
    }
}
