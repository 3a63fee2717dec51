using System;
using Models;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// The current settings, kept in PlayerPrefs under "GraphicsPreset".
    /// </summary>
    public class SettingsManager
    {
        private const string GraphicsPresetKey = "GraphicsPreset";

        public GameSettings CurrentPreset { get; } = new GameSettings();

        public SettingsManager()
        {
            ApplySettingsInGameLevel();
        }

        /// <summary>
        /// A level runs with the stored preset; without one it keeps the current preset.
        /// </summary>
        public void ApplySettingsInGameLevel()
        {
            if (Enum.TryParse(PlayerPrefs.GetString(GraphicsPresetKey), out GameSettings.GraphicsPresets preset))
            {
                CurrentPreset.GraphicsSettings.SetPreset(preset);
            }
        }

        public void SaveSettings()
        {
            PlayerPrefs.SetString(GraphicsPresetKey, CurrentPreset.GraphicsSettings.Preset.ToString());
            PlayerPrefs.Save();
        }
    }
}
