namespace Controllers.GameScenesManagement
{
    /// <summary>
    /// A game level, the global map, or the loading scene that stands between them.
    /// </summary>
    public enum GameSceneType
    {
        Loading,
        GameLevel,
        GlobalWorld
    }
}
