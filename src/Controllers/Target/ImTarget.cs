/*
 * Marks a GameObject as something that can be targeted, with kind flags, and keeps a static list
 * of the targets that are currently enabled. Awake caches the transform and IHitable of
 * MainHitableObject, which may be another object. Liveness checks are forwarded to that IHitable.
 */
using System.Collections.Generic;
using Controllers.World.Base;
using UnityEngine;

namespace Controllers.Target
{
    public class ImTarget : MonoBehaviour
    {
        public GameObject MainHitableObject;
        public bool Animal;
        public bool PredatorAnimal;
        public bool Humanoid;
        public bool EnemyHumanoid;
        public bool Player;

        /// <summary>
        /// Shared by every instance. A target is in the list only while it is enabled.
        /// </summary>
        public static readonly List<ImTarget> ActiveTargets = new List<ImTarget>();

        public IHitable Hitable { get; private set; }
        public Transform CachedTransform { get; private set; }

        private void Awake()
        {
            CachedTransform = MainHitableObject.transform;
            Hitable = MainHitableObject.GetComponent<IHitable>();
        }
        
        private void OnEnable()
        {
            // The Contains check keeps each target in the list at most once.
            if (!ActiveTargets.Contains(this))
            {
                ActiveTargets.Add(this);
            }
        }
        
        private void OnDisable()
        {
            if (ActiveTargets.Contains(this))
            {
                ActiveTargets.Remove(this);
            }
        }

        public bool IsAlive()
        {
            return Hitable.IsAlive();
        }

        public bool IsDangerForPlayer()
        {
            // A dead target is never a danger. A live one is a danger only when it is flagged as a
            // predator animal or an enemy humanoid.
            return IsAlive() && (PredatorAnimal || EnemyHumanoid);
        }
    }
}
