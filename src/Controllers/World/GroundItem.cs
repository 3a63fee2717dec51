using Controllers.World.Base;
using UnityEngine;

namespace Controllers.World
{
    /// <summary>
    /// An item lying on the ground of the level, to be picked up.
    /// </summary>
    public class GroundItem : MonoBehaviour
    {
        public ItemHolder ItemHolder;
    }
}
