namespace Controllers.Characters.PlayerControllers
{
    /// <summary>
    /// What the player is busy with; no other attack, reload or aim starts meanwhile.
    /// </summary>
    public enum PlayerAction
    {
        Attack,
        Reload
    }
}
