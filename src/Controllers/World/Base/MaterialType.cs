namespace Controllers.World.Base
{
    /// <summary>
    /// What a hit object is made of.
    /// </summary>
    public enum MaterialType
    {
        Wood,
        Stone,
        Flesh
    }
}
