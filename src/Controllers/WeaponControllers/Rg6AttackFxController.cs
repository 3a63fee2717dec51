/*
 * Rg6 fire animation: each shot tweens the Drum a further 60 degrees about its local X axis over
 * 0.2 s, so the rotation builds up from shot to shot.
 */
using UnityEngine;
using DG.Tweening;

namespace Controllers.WeaponControllers
{
    public class Rg6AttackFxController : GunAnimationController
    {
        public Transform Drum;

        public override void OnFire()
        {
            Quaternion rot = Quaternion.Euler(new Vector3(60, 0, 0));

            Drum.DOLocalRotateQuaternion(Drum.localRotation * rot, 0.2f);
        }
    }
}
