/*
 * Shotgun reload animation built from a two-step DOTween sequence. The gun and its shutter first
 * tween to fixed local poses, then tween back to the poses recorded when OnReload was called.
 */
using UnityEngine;
using DG.Tweening;

namespace Controllers.WeaponControllers
{
    public class ShotgunAnimationController : GunAnimationController
    {
        public Transform ShotgunTransform;
        public Transform ShutterTransform;

        private Vector3 _startPosShotgun;
        private Vector3 _startRotShotgun;
        private Vector3 _startPosShutter;
        private Vector3 _startRotShutter;

        public override void OnReload()
        {
            // Start poses are captured on every call. Reloading while an earlier sequence is still
            // running therefore records the mid-animation pose as the one to return to.
            _startPosShotgun = ShotgunTransform.localPosition;
            _startRotShotgun = ShotgunTransform.localEulerAngles;

            _startPosShutter = ShutterTransform.localPosition;
            _startRotShutter = ShutterTransform.localEulerAngles;

            Sequence seq = DOTween.Sequence();
            seq.Append(ShotgunTransform.DOLocalMove(new Vector3(-0.024f, 0.014f, -0.095f), 0.2f));
            seq.Join(ShutterTransform.DOLocalMove(new Vector3(-61f, 0.2f, 0.8f), 0.2f));
            seq.Join(ShutterTransform.DOLocalRotate(new Vector3(-0.07281494f, -1.053101f, 0.003483418f), 0.2f));

            seq.Append(ShotgunTransform.DOLocalMove(_startPosShotgun, 0.2f));
            seq.Join(ShutterTransform.DOLocalMove(_startPosShutter, 0.2f));
            seq.Join(ShutterTransform.DOLocalRotate(_startRotShutter, 0.2f));
        }
    }
}
