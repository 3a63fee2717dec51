namespace Models.Enums
{
    /// <summary>
    /// The kinds of content a game level declares; the level loads a manager for each one it has.
    /// </summary>
    public enum LevelContentType
    {
        Terrain,
        Constructions,
        PrePlacedBuilding,
        Enviroment,
        Transport
    }
}
