using System.Collections.Generic;
using UnityEngine;

namespace Controllers.GlobalMapViewScripts
{
    /// <summary>
    /// The global map's views; those shown in the loaded scene are dropped when the scene goes.
    /// </summary>
    public class GlobalMapView : MonoBehaviour
    {
        public readonly List<GameObject> LocalViews = new List<GameObject>();

        public void ClearLocalViews()
        {
            LocalViews.ForEach(view => Destroy(view));
            LocalViews.Clear();
        }
    }
}
