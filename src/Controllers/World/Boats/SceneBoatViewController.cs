using UnityEngine;

namespace Controllers.World.Boats
{
    /// <summary>
    /// A boat in the scene.
    /// </summary>
    public class SceneBoatViewController : MonoBehaviour
    {
        public bool PlayerInside { get; private set; }

        public void PlayerEnter()
        {
            PlayerInside = true;
        }
    }
}
