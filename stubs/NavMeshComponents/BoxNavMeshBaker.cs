// Stand-in for the NavMeshComponents box baker: no navigation mesh is built here, so there is nothing to clear.
using UnityEngine;

namespace ThirdParty.NavMeshComponents
{
    public class BoxNavMeshBaker : MonoBehaviour
    {
        public static void ClearStaticData()
        {
        }
    }
}
