using UnityEngine;

namespace Controllers.Characters.PlayerControllers
{
    /// <summary>
    /// The effects of the player's camera, such as the one bullet tracer that every gun plays.
    /// </summary>
    public class PlayerCameraFxController : MonoBehaviour
    {
        public ParticleSystem BulletTracer;

        public ParticleSystem GetBulletTracer()
        {
            return BulletTracer;
        }
    }
}
