using Controllers.WeaponControllers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WeaponAnimationTests : SceneTest
    {
        [Fact]
        public void DesertEagleShutterGoesBackAndReturns()
        {
            var gun = Add<DesertEagleAnimationController>("DesertEagle");
            gun.Shutter = Add<Transform>("Shutter", gun).gameObject;
            gun.Shutter.transform.localPosition = new Vector3(1f, 2f, 0f);

            gun.OnFire();
            Run(0.08f, 0.01f);
            AssertNear(new Vector3(1f, 2f, -51.2f), gun.Shutter.transform.localPosition);
            Run(0.09f, 0.01f);
            AssertNear(new Vector3(1f, 2f, 0f), gun.Shutter.transform.localPosition);
        }

        [Fact]
        public void Rg6DrumTurnsSixtyDegreesPerShot()
        {
            var gun = Add<Rg6AttackFxController>("Rg6");
            gun.Drum = Add<Transform>("Drum", gun);

            gun.OnFire();
            Run(0.25f);
            Assert.True(Quaternion.Angle(Quaternion.Euler(60f, 0f, 0f), gun.Drum.localRotation) < 0.1f);
            gun.OnFire();
            Run(0.25f);
            Assert.True(Quaternion.Angle(Quaternion.Euler(120f, 0f, 0f), gun.Drum.localRotation) < 0.1f);
        }

        [Fact]
        public void ShotgunReloadReturnsToItsStartPose()
        {
            var gun = Add<ShotgunAnimationController>("Shotgun");
            gun.ShotgunTransform = Add<Transform>("Body", gun);
            gun.ShutterTransform = Add<Transform>("Shutter", gun);
            gun.ShotgunTransform.localPosition = new Vector3(0.1f, 0.2f, 0.3f);
            gun.ShutterTransform.localEulerAngles = new Vector3(0f, 10f, 0f);

            gun.OnReload();
            Run(0.2f, 0.01f);
            AssertNear(new Vector3(-0.024f, 0.014f, -0.095f), gun.ShotgunTransform.localPosition);
            AssertNear(new Vector3(-61f, 0.2f, 0.8f), gun.ShutterTransform.localPosition);
            Run(0.2f, 0.01f);
            AssertNear(new Vector3(0.1f, 0.2f, 0.3f), gun.ShotgunTransform.localPosition);
            AssertNear(Vector3.zero, gun.ShutterTransform.localPosition);
            Assert.Equal(10f, gun.ShutterTransform.localEulerAngles.y, 3);
        }
    }
}
