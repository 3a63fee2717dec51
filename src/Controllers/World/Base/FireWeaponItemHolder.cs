/*
 * Item stack for a firearm that also carries its loaded ammo count, copied into and out of the
 * save model alongside the base fields.
 */
using Models.SaveModels;
using Models.Items;

namespace Controllers.World.Base
{
    public class FireWeaponItemHolder : ItemHolder
    {
        public int AmmoAmount;

        public FireWeaponItemHolder(ItemBase item, int amount, int ammoAmount, float condition = 1f) : base(item, amount, condition)
        {
            AmmoAmount = ammoAmount;
        }

        public FireWeaponItemHolder(ItemHolderSaveModel saveModel) : base(saveModel)
        {
            AmmoAmount = saveModel.AmmoAmount;
        }

        public override ItemHolderSaveModel GetModel()
        {
            var model = base.GetModel();

            model.AmmoAmount = AmmoAmount;

            return model;
        }
    }
}
