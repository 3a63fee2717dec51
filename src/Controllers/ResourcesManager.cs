namespace Controllers
{
    /// <summary>
    /// The game's stored resources: the player's settings.
    /// </summary>
    public class ResourcesManager
    {
        public SettingsManager SettingsManager { get; } = new SettingsManager();
    }
}
