/*
 * Keeps the equipped weapon on the global player and runs attacks and reloads as coroutines,
 * marking the player's CurrentPlayerAction while each runs. AttackStarted starts a loop that
 * strikes every AttackInterval seconds until AttackStopped cancels it or a fire weapon runs out of
 * ammo. Initialize must come first, because EquippedWeapon and every other member read the player
 * it stores. ReloadClicked moves ammo from the inventory into the magazine, then marks a Reload
 * for ReloadTime.
 */
using System.Collections;
using System.Linq;
using Controllers.Target;
using Controllers.WeaponControllers;
using Controllers.World.Base;
using UnityEngine;

namespace Controllers.Characters.PlayerControllers
{
    /// <summary>
    /// The equipped weapon, kept with the global player. An attack lasts until it is stopped: a fire weapon
    /// shoots while it has ammo, hitting the nearest live target in front within its range (with manual aim, only
    /// one straight along the facing); a melee weapon hits what is within its reach.
    /// </summary>
    public class PlayerEquipmentController : MonoBehaviour
    {
        public const float AttackInterval = 0.3f;
        public const float ReloadTime = 1f;

        public bool ManualAim { get; private set; }

        public GunFireFxController WeaponView { get; private set; }

        private PlayerViewController _player;

        private Coroutine _attackCoroutine;

        public ItemHolder EquippedWeapon => _player.GlobalPlayer.EquippedWeapon;

        public void Initialize(PlayerViewController player)
        {
            _player = player;
            // Equips the weapon already saved on the global player again, so that its view is
            // created for this level.
            Equip(EquippedWeapon);
        }

        /// <summary>
        /// A fire weapon gets its view, named after the item, in the player's hands.
        /// </summary>
        public void Equip(ItemHolder weapon)
        {
            _player.GlobalPlayer.EquippedWeapon = weapon;
            // The previous view is destroyed on every change, including a change to a melee weapon
            // or to null.
            if (WeaponView != null)
            {
                Destroy(WeaponView.gameObject);
            }
            if (weapon is FireWeaponItemHolder)
            {
                WeaponView = AssetResourcesManager.InstantiateFromReference(weapon.Item.Names[0], gameObject, false).GetComponent<GunFireFxController>();
            }
        }

        public void AttackStarted()
        {
            // A null weapon, or an item without WeaponProperties, starts no attack.
            if (EquippedWeapon?.Item.WeaponProperties != null)
            {
                _player.CurrentPlayerAction = PlayerAction.Attack;
                _attackCoroutine = StartCoroutine(Attack());
            }
        }

        public void AttackStopped()
        {
            if (_attackCoroutine != null)
            {
                StopCoroutine(_attackCoroutine);
                _attackCoroutine = null;
            }
            // Only an Attack mark is cleared, so a reload that is still running keeps its Reload
            // mark.
            if (_player.CurrentPlayerAction == PlayerAction.Attack)
            {
                _player.CurrentPlayerAction = null;
            }
        }

        /// <summary>
        /// Fills the magazine from the ammo in the inventory.
        /// </summary>
        public void ReloadClicked()
        {
            if (!(EquippedWeapon is FireWeaponItemHolder weapon))
            {
                return;
            }
            string ammo = weapon.Item.WeaponProperties.AmmoItemName;
            // Takes the lesser of the magazine's free room and the ammo in the inventory. For
            // example, a magazine of 30 holding 12, with 10 in the inventory, gives min(18, 10) =
            // 10, leaving 22 loaded. A full magazine gives 0, and nothing happens.
            int taken = System.Math.Min(weapon.Item.WeaponProperties.MagazineSize - weapon.AmmoAmount, _player.GlobalPlayer.Inventory.HasItemAmount(ammo));
            if (taken > 0 && _player.GlobalPlayer.Inventory.RemoveItem(ammo, taken))
            {
                weapon.AmmoAmount += taken;
                WeaponView.MakeReloadEffect();
                StartCoroutine(Reload());
            }
        }

        public void ManualAimChanged()
        {
            ManualAim = !ManualAim;
        }

        private IEnumerator Attack()
        {
            while (Strike())
            {
                // The first strike lands at once, and the following ones come every 0.3 seconds.
                yield return new WaitForSeconds(AttackInterval);
            }
            // Reached only when a fire weapon runs dry. This clears the stored coroutine and the
            // Attack mark.
            AttackStopped();
        }

        private IEnumerator Reload()
        {
            _player.CurrentPlayerAction = PlayerAction.Reload;
            yield return new WaitForSeconds(ReloadTime);
            _player.CurrentPlayerAction = null;
        }

        /// <summary>
        /// False when a fire weapon has no ammo left.
        /// </summary>
        private bool Strike()
        {
            float range = EquippedWeapon.Item.WeaponProperties.Range;
            Vector3 position = transform.position;
            if (EquippedWeapon is FireWeaponItemHolder weapon)
            {
                // Checking before the decrement keeps AmmoAmount from going below zero on this
                // path.
                if (weapon.AmmoAmount <= 0)
                {
                    return false;
                }
                weapon.AmmoAmount--;
                WeaponView.MakeShotEffect(true);
                // Keeps live non-player targets within range whose direction is less than 1 degree
                // (manual aim) or 15 degrees from the facing, and picks the nearest. With none,
                // the shot still uses ammo.
                ImTarget target = ImTarget.ActiveTargets
                    .Where(t => !t.Player && t.IsAlive() && Vector3.Distance(position, t.CachedTransform.position) <= range &&
                                Vector3.Angle(transform.forward, t.CachedTransform.position - position) < (ManualAim ? 1f : 15f))
                    .OrderBy(t => Vector3.Distance(position, t.CachedTransform.position)).FirstOrDefault();
                target?.Hitable.Hit(HitMessage.Create(GetComponent<ImTarget>(), weapon.Item));
                return true;
            }
            // A melee strike casts a sphere of radius 0.5 along the facing and hits the first live
            // IHitable that is not the player. It always returns true, so a melee attack lasts
            // until it is stopped.
            IHitable hit = Physics.SphereCastAll(position, 0.5f, transform.forward, range)
                .Select(h => h.transform.GetComponent<IHitable>()).FirstOrDefault(h => h != null && h != (IHitable)_player && h.IsAlive());
            hit?.Hit(HitMessage.Create(GetComponent<ImTarget>(), EquippedWeapon.Item));
            return true;
        }
    }
}
