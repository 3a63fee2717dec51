/*
 * Animates a Desert Eagle's slide on fire and keeps the base reload behaviour.
 */
using UnityEngine;
using DG.Tweening;

namespace Controllers.WeaponControllers
{
    public class DesertEagleAnimationController : GunAnimationController
    {
        public GameObject Shutter;

        public override void OnFire()
        {
            // Yoyo with 2 loops moves the shutter to local Z -51.2 and back, taking 0.08 s each
            // way and 0.16 s in total.
            Shutter.transform.DOLocalMoveZ(-51.2f, 0.08f).SetEase(Ease.InOutQuart).SetLoops(2, LoopType.Yoyo);
        }

        public override void OnReload()
        {
            base.OnReload();
        }
    }
}
