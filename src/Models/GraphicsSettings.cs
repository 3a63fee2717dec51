namespace Models
{
    /// <summary>
    /// The graphics options a preset sets: the Low preset shows no hit particles.
    /// </summary>
    public class GraphicsSettings
    {
        public GameSettings.GraphicsPresets Preset { get; private set; } = GameSettings.GraphicsPresets.High;

        public bool ShowHitParticles => Preset != GameSettings.GraphicsPresets.Low;

        public void SetPreset(GameSettings.GraphicsPresets preset)
        {
            Preset = preset;
        }
    }
}
