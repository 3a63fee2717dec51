using System;
using System.Collections.Generic;
using System.Linq;
using Controllers.Target;
using Controllers.World.Base;
using Models;
using Models.Items;
using UnityEngine;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// A tree, a stone or an animal's body in a spawn zone. Hits take its hit points; with none left it drops its
    /// products on the ground, gives its Experience to the player who brought it down and tells its zone, which
    /// gives it back to the pool. A live predator animal bites the player on foot within BiteReach every
    /// BiteInterval.
    /// </summary>
    public class SpawnedHitableProducer : HitableProducer
    {
        public const float BiteReach = 2f;

        public float MaxHp = 100f;
        public MaterialType Material;
        public List<string> ProductNames = new List<string>();
        public List<int> ProductAmounts = new List<int>();
        public int Experience;
        public float BiteDamage;
        public float BiteInterval = 1f;

        public Action OnDepleted;

        private float _currentHp;
        private float _biteCooldown;
        private ImTarget _target;

        public override List<KeyValuePair<ItemBase, int>> Products { get; set; }

        public override int ProductSize { get; set; } = 1;

        private void Awake()
        {
            Products = ProductNames.Select((name, i) => new KeyValuePair<ItemBase, int>(FactoryManager.ItemBasePool.GetItem(name), ProductAmounts[i])).ToList();
            _currentHp = MaxHp;
            _target = GetComponent<ImTarget>();
        }

        private void Update()
        {
            var player = GameManager.Instance.DataManager.MainGameLogic.LevelManager.Player;
            if (_target != null && _target.PredatorAnimal && IsAlive() && player != null && !player.GlobalPlayer.PlayerStatsController.IsInsideVehicle &&
                Vector3.Distance(transform.position, player.CachedTransform.position) <= BiteReach && (_biteCooldown -= Time.deltaTime) <= 0f)
            {
                _biteCooldown = BiteInterval;
                player.Hit(HitMessage.Create(_target, ItemBase.ItemBaseNull, BiteDamage));
            }
        }

        /// <summary>
        /// The item's damage times DamageCoeff; a hit with no weapon does 1.
        /// </summary>
        public override void Hit(HitMessage message)
        {
            if (!IsAlive())
            {
                return;
            }
            _currentHp -= (message.Item.WeaponProperties?.Damage ?? 1f) * message.DamageCoeff;
            if (!IsAlive())
            {
                var items = Products.Select((product, i) => Produce(product, i, product.Value * ProductSize)).ToList();
                GameManager.Instance.DataManager.MainGameLogic.LevelManager.ItemCreationManager.DropItems(items, transform.position);
                if (message.Source != null && message.Source.Player)
                {
                    GameManager.Instance.DataManager.MainGameLogic.GlobalWorldController.PlayerController.PlayerSkillsController.AddExperience(Experience);
                }
                OnDepleted?.Invoke();
            }
        }

        public override ItemHolder Produce(KeyValuePair<ItemBase, int> item, int idx, int count)
        {
            return new ItemHolder(item.Key, count);
        }

        public override MaterialType GetMaterialType() => Material;

        public override float GetMaxHp() => MaxHp;

        public override float GetCurrentHp() => _currentHp;

        public override bool IsAlive() => _currentHp > 0f;

        public override void OnObjectPooled()
        {
            OnDepleted = null;
        }

        public override void OnObjectGetFromPool()
        {
            _currentHp = MaxHp;
        }

        public override Transform GetCachedTransform() => transform;
    }
}
