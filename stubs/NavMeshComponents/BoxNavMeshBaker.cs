// Stand-in for the NavMeshComponents box baker: no navigation mesh is built here; it keeps the boxes it was given.
using System.Collections.Generic;
using UnityEngine;

namespace ThirdParty.NavMeshComponents
{
    /// <summary>
    /// The baked boxes are static and outlive a scene, so the level clears them when it goes.
    /// </summary>
    public class BoxNavMeshBaker : MonoBehaviour
    {
        public static readonly List<BoxNavMeshBaker> BakedBoxes = new List<BoxNavMeshBaker>();

        public static void ClearStaticData()
        {
            BakedBoxes.Clear();
        }
    }
}
