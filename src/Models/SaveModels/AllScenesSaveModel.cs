using System.Collections.Generic;

namespace Models.SaveModels
{
    /// <summary>
    /// The saved scenes by scene name.
    /// </summary>
    public class AllScenesSaveModel
    {
        public Dictionary<string, SceneSaveModel> ScenesData = new Dictionary<string, SceneSaveModel>();
    }
}
