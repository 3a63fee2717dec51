/*
 * Equips a pistol, fires once and checks that its shutter slides back to −51.2 on local z within
 * 0.08 s and returns 0.09 s later.
 */
using Controllers.WeaponControllers;
using Controllers.World.Base;
using Models;
using Xunit;

namespace Game.Tests
{
    public class WeaponAnimationTests : SceneTest
    {
        [Fact]
        public void EquippedPistolsShutterGoesBackOnAShotAndReturns()
        {
            Start();
            Player.PlayerEquipmentController.Equip(new FireWeaponItemHolder(FactoryManager.ItemBasePool.GetItem("pistol"), 1, 2));
            var shutter = Player.GetComponentInChildren<DesertEagleAnimationController>().Shutter.transform;

            Press("Attack");
            Run(0.08f, 0.01f);
            Assert.Equal(-51.2f, shutter.localPosition.z, 2);
            Run(0.09f, 0.01f);
            Assert.Equal(0f, shutter.localPosition.z, 2);
        }
    }
}
