namespace Models.SaveModels
{
    /// <summary>
    /// The whole save: the global world and every scene that has been saved. IsEmpty until the first save.
    /// </summary>
    public class SaveModel
    {
        public bool IsEmpty = true;
        public GlobalWorldSaveModel GlobalWorld = new GlobalWorldSaveModel();
        public AllScenesSaveModel AllScenesSaveModel = new AllScenesSaveModel();
    }
}
