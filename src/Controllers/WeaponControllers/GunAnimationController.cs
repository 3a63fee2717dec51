/*
 * Base class for gun animation hooks. OnFire and OnReload do nothing until a subclass overrides
 * them.
 */
using UnityEngine;

namespace Controllers.WeaponControllers
{
    public class GunAnimationController : MonoBehaviour
    {
        public virtual void OnFire()
        {
        }
        
        public virtual void OnReload()
        {
        }
    }
}
