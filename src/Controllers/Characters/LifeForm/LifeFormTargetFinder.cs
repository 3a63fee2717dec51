/*
 * Returns the nearest live active target within range whose kind is switched on by the flags
 * below, or null when none qualifies.
 */
using System.Linq;
using Controllers.Target;
using UnityEngine;

namespace Controllers.Characters.LifeForm
{
    /// <summary>
    /// Picks the nearest live target of the kinds it looks for among the active targets.
    /// </summary>
    public class LifeFormTargetFinder
    {
        /// <summary>
        /// Matches only animals that are not predators; predators need FindPredatorAnimals.
        /// </summary>
        public bool FindAnimals;
        public bool FindPredatorAnimals;
        /// <summary>
        /// Matches only humanoids that are not enemies; enemies need FindEnemyHumanoids.
        /// </summary>
        public bool FindHumanoids;
        public bool FindEnemyHumanoids;

        public ImTarget FindTarget(Vector3 position, float range)
        {
            // A target exactly at range still counts; with every flag false, nothing matches and
            // null is returned.
            return ImTarget.ActiveTargets
                .Where(t => t.IsAlive() && Vector3.Distance(position, t.CachedTransform.position) <= range &&
                            (FindAnimals && t.Animal && !t.PredatorAnimal || FindPredatorAnimals && t.PredatorAnimal ||
                             FindHumanoids && t.Humanoid && !t.EnemyHumanoid || FindEnemyHumanoids && t.EnemyHumanoid))
                .OrderBy(t => Vector3.Distance(position, t.CachedTransform.position)).FirstOrDefault();
        }
    }
}
