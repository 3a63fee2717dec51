using UnityEngine;

namespace Controllers.World.Base
{
    /// <summary>
    /// An object that the object pool keeps: told when it goes into the pool and when it is taken out.
    /// </summary>
    public interface IPoolObject
    {
        void OnObjectPooled();

        void OnObjectGetFromPool();

        Transform GetCachedTransform();
    }
}
