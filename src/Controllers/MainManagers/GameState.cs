namespace Controllers.MainManagers {
    /// <summary>
    /// The state the game logic is in, as the state machine reports it.
    /// </summary>
    public enum GameState {
        GameLogicInitializationState,
        GameLogicLoadingSceneState,
        GameLogicOnLevelLoadState,
        GameLogicRestoreLevelFromSaveState,
        GameLogicLocalLevelState,
        GameLogicGlobalMapState
    }
}
