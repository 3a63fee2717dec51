/*
 * Runs a turret that counts down a cooldown each frame and, once it has run out, hits one target
 * found within Range, paying one round from a two-slot inventory that takes only pistol ammo. The
 * level raised by Upgrade sets the cooldown after a shot. Using the turret opens its panel next to
 * the player's inventory.
 */
using System.Collections.Generic;
using Controllers.Characters.LifeForm;
using Controllers.Characters.PlayerControllers;
using Controllers.InventoryData;
using Controllers.MainManagers.ModelViewEvent;
using Controllers.World.Base;
using Models;
using Models.Interactive.Interfaces;
using UnityEngine;

namespace Controllers.Mechanics.Turret
{
    /// <summary>
    /// A turret that shoots the targets its finder picks within its range, a pistol round from its inventory a
    /// shot; each upgrade shortens the time between shots.
    /// </summary>
    public class TurretController : MonoBehaviour, IBaseInteractive
    {
        public const string AmmoItemName = "pistol_ammo";
        public const int MaxLevel = 3;

        public float Range = 30f;

        public ModelViewEventLink ModelViewEventLink { get; } = new ModelViewEventLink();

        public LifeFormTargetFinder TargetFinder { get; } = new LifeFormTargetFinder();

        public Inventory AmmoInventory { get; } = new Inventory(2, AmmoItemName);

        public int Level { get; private set; } = 1;

        /// <summary>
        /// Seconds until the next shot may be tried. It keeps falling below zero while nothing is
        /// shot, so every frame tries again until a target and a round are both there.
        /// </summary>
        private float _cooldown;

        /// <summary>
        /// Index 0 animals, 1 predators, 2 humanoids, 3 enemy humanoids: switches that kind on or off.
        /// </summary>
        public void OnTargetSettingsChangedAction(int index)
        {
            // Each call flips the chosen kind; an index outside 0..3 changes nothing.
            switch (index)
            {
                case 0: TargetFinder.FindAnimals = !TargetFinder.FindAnimals; break;
                case 1: TargetFinder.FindPredatorAnimals = !TargetFinder.FindPredatorAnimals; break;
                case 2: TargetFinder.FindHumanoids = !TargetFinder.FindHumanoids; break;
                case 3: TargetFinder.FindEnemyHumanoids = !TargetFinder.FindEnemyHumanoids; break;
            }
        }

        public void Upgrade()
        {
            // Calls at MaxLevel leave the level at 3 but still publish, so the view hears the
            // current state either way.
            if (Level < MaxLevel)
            {
                Level++;
            }
            // The flag turns false once Level reaches MaxLevel, which tells the view no upgrade is
            // left.
            ModelViewEventLink.Publish("upgrade_state_changed", Level < MaxLevel);
        }

        public bool Use(PlayerViewController pvc = null)
        {
            var panel = GameManager.Instance.DisplayManager.ShowPanelView("TurretPanel",
                new Dictionary<string, object> { { "controller", this }, { "inventory", AmmoInventory } });
            // The ammo inventory also goes to the player's inventory panel, so rounds can be moved
            // into the turret.
            pvc.PlayerUiController.GameScreenView.PlayerInventoryInteractionPanel.ShowWithObject(panel, AmmoInventory);
            return true;
        }

        private void Update()
        {
            if ((_cooldown -= Time.deltaTime) > 0f)
            {
                return;
            }
            var target = TargetFinder.FindTarget(transform.position, Range);
            // The target is checked first, so no round is spent while nothing is in range.
            if (target != null && AmmoInventory.RemoveItem(AmmoItemName, 1))
            {
                target.Hitable.Hit(HitMessage.Create(null, FactoryManager.ItemBasePool.GetItem("pistol")));
                // Level 1 gives 1 s between shots, level 2 gives 0.5 s and level 3 about 0.33 s.
                _cooldown = 1f / Level;
            }
        }
    }
}
