namespace Controllers.World.Airplanes
{
    /// <summary>
    /// The local Euler axis that a MovingPartController turns.
    /// </summary>
    public enum MoveOnAxis
    {
        X,
        Y,
        Z
    }
}
