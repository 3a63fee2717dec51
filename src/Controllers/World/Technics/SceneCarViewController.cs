using UnityEngine;

namespace Controllers.World.Technics
{
    /// <summary>
    /// A car in the scene.
    /// </summary>
    public class SceneCarViewController : MonoBehaviour
    {
        public bool PlayerInside { get; private set; }

        public void PlayerEnter()
        {
            PlayerInside = true;
        }
    }
}
