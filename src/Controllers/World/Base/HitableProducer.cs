/*
 * Defines the hit payload passed to damageable objects and an abstract base for pooled objects
 * that can be hit and produce items. HitMessage is built only through Create, which defaults
 * DamageCoeff to 1 and HitPosition to null. HitableProducer leaves hit handling, material,
 * products and pooling hooks to subclasses. Its health members get fallback bodies for objects
 * without health.
 */
using UnityEngine;
using System.Collections.Generic;
using Controllers.MainManagers;
using Controllers.Target;
using Models;
using Models.Items;

namespace Controllers.World.Base
{
    public struct HitMessage
    {
        public ImTarget Source;
        public ItemBase Item;
        public float DamageCoeff;
        public Vector3? HitPosition;

        HitMessage(ImTarget source, ItemBase item, float damageCoeff, Vector3? hitPosition)
        {
            Source = source;
            Item = item;
            DamageCoeff = damageCoeff;
            HitPosition = hitPosition;
        }

        public static HitMessage Create(ImTarget source, ItemBase item)
        {
            return new HitMessage(source, item, 1, null);
        }

        public static HitMessage Create(ImTarget source, ItemBase item, float damageCoeff)
        {
            return new HitMessage(source, item, damageCoeff, null);
        }
        public static HitMessage Create(ImTarget source, ItemBase item, float damageCoeff, Vector3? hitPosition)
        {
            return new HitMessage(source, item, damageCoeff, hitPosition);
        }
    }

    public abstract class HitableProducer : MonoBehaviour, IHitable, IProducer, IPoolObject
    {
        public abstract void Hit(HitMessage message);
        public abstract MaterialType GetMaterialType();
        public abstract List<KeyValuePair<ItemBase, int>> Products { get; set; }
        public abstract int ProductSize { get; set; }
        public abstract ItemHolder Produce(KeyValuePair<ItemBase, int> item, int idx, int count);
        public abstract void OnObjectPooled();
        public abstract void OnObjectGetFromPool();
        public abstract Transform GetCachedTransform();

        public virtual void SetMaxHp(float newHp)
        {
            
        }

        /// <summary>
        /// Subclasses that track health override these. The defaults report -1 for health and true
        /// for IsAlive.
        /// </summary>
        public virtual float GetMaxHp()
        {
            return -1;
        }

        public virtual float GetCurrentHp()
        {
            return -1;
        }

        public virtual bool IsAlive()
        {
            return true;
        }

        /// <summary>
        /// SetCurrentHp and NeedShowDamage are not virtual, so a subclass can only hide them. Calls
        /// made through a HitableProducer reference always reach these bodies.
        /// </summary>
        public void SetCurrentHp(float hp)
        {
            
        }

        public bool NeedShowDamage()
        {
            return false;
        }
    }
}
