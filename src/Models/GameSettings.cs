namespace Models
{
    /// <summary>
    /// One set of settings; the graphics part follows a preset.
    /// </summary>
    public class GameSettings
    {
        public enum GraphicsPresets
        {
            Low,
            Medium,
            High
        }

        public GraphicsSettings GraphicsSettings { get; } = new GraphicsSettings();
    }
}
