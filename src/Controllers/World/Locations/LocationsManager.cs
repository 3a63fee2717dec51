/*
 * Keeps the level's location save models in one list that the save code reads and replaces.
 * RestoreState adopts the given list itself, GetLocationSaveModels hands out that same list, and
 * SetNewGameSettings starts an empty one.
 */
using System.Collections.Generic;
using Models.SaveModels;
using UnityEngine;

namespace Controllers.World.Locations
{
    /// <summary>
    /// The level's locations and whether the player has been to each.
    /// </summary>
    public class LocationsManager : MonoBehaviour
    {
        private List<LocationSaveModel> _locations = new List<LocationSaveModel>();

        public void Initialize()
        {
        }

        public void ManualUpdate(float deltaTime)
        {
        }

        public List<LocationSaveModel> GetLocationSaveModels()
        {
            return _locations;
        }

        public void RestoreState(List<LocationSaveModel> locationSaveModels)
        {
            // The list is kept, not copied, so changes are shared with the caller.
            _locations = locationSaveModels;
        }

        public void SetNewGameSettings()
        {
            _locations = new List<LocationSaveModel>();
        }

        public void ManualDestroy()
        {
            Destroy(gameObject);
        }
    }
}
