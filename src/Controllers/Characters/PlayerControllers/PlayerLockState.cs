namespace Controllers.Characters.PlayerControllers
{
    /// <summary>
    /// A fully locked player neither moves, turns, jumps nor attacks.
    /// </summary>
    public enum PlayerLockState
    {
        None,
        FullLock
    }
}
