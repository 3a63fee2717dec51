/*
 * Plays the visual feedback for one gun. This covers a short muzzle-flash toggle, an optional
 * bullet tracer taken from the player's camera effects, and the fire or reload animation from a
 * GunAnimationController on the same object. Weapon code calls MakeShotEffect for each shot and
 * MakeReloadEffect on reload. Awake must run first so the tracer and animation references are set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Controllers.WeaponControllers
{
    public class GunFireFxController : MonoBehaviour
    {
        public GameObject FireEffect;

        private ParticleSystem _bulletTracerParticles;

        private Coroutine _showEffectCoroutine;
        private GunAnimationController _gunAnimationController;

        void Awake()
        {
            _gunAnimationController = GetComponent<GunAnimationController>();

            // The tracer is fetched once here, so the level's player must already exist when this
            // component wakes.
            _bulletTracerParticles =
                GameManager.Instance.DataManager.MainGameLogic.LevelManager.Player.PlayerCameraFxController.
                    GetBulletTracer();
        }

        public void MakeShotEffect(bool withTracer = false)
        {
            if (FireEffect != null)
            {
                // Only the latest flash coroutine is kept. A rapid second shot starts a new one,
                // and the earlier one still switches the flash off 0.05 s after its own start.
                _showEffectCoroutine = StartCoroutine(AnimCoroutine());
            }

            if (withTracer &&
                GameManager.Instance.DataManager.ResourcesManager.SettingsManager.CurrentPreset.GraphicsSettings.
                    ShowHitParticles)
            {
                _bulletTracerParticles.Play();
            }

            if (_gunAnimationController != null)
            {
                _gunAnimationController.OnFire();
            }
        }

        public void MakeReloadEffect()
        {
            if (_gunAnimationController != null)
            {
                _gunAnimationController.OnReload();
            }
        }

        IEnumerator AnimCoroutine()
        {
            FireEffect.SetActive(true);
            yield return new WaitForSeconds(0.05f);
            FireEffect.SetActive(false);
        }

        void OnDestroy()
        {
            if (_showEffectCoroutine != null)
            {
                StopCoroutine(_showEffectCoroutine);
            }
        }
    }
}
