using Controllers.Characters.PlayerControllers;

namespace Models.Interactive.Interfaces
{
    /// <summary>
    /// An object of the level that the player uses with the use button; true when it was used.
    /// </summary>
    public interface IBaseInteractive
    {
        bool Use(PlayerViewController pvc = null);
    }
}
