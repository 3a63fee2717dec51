namespace Models.SaveModels
{
    /// <summary>
    /// A saved stack of an item; AmmoAmount is the loaded ammo of a fire weapon.
    /// </summary>
    public class ItemHolderSaveModel
    {
        public string ItemName;
        public int Amount;
        public float Condition;
        public string LastShowingTime;
        public int AmmoAmount;
    }
}
