using System.Collections.Generic;

namespace Models.SaveModels
{
    /// <summary>
    /// A backpack the player left: the scene, where in it, and the items in it.
    /// </summary>
    public class BackpackSaveModel
    {
        public string SceneName;
        public float[] Position;
        public List<ItemHolderSaveModel> Items = new List<ItemHolderSaveModel>();
    }
}
