namespace Controllers.World.Base
{
    /// <summary>
    /// Something that can be hit, and that is alive until its hit points run out.
    /// </summary>
    public interface IHitable
    {
        void Hit(HitMessage message);

        bool IsAlive();
    }
}
