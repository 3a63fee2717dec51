namespace Controllers.Characters.PlayerControllers
{
    /// <summary>
    /// The global player's skills: the level reached.
    /// </summary>
    public class PlayerSkillsController
    {
        public int PlayerLevel { get; set; } = 1;
    }
}
