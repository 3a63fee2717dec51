using System.Collections.Generic;
using System.Linq;
using Controllers.World.Boats;
using Controllers.World.Technics;
using Models.Enums;
using Models.SaveModels;
using UnityEngine;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// The vehicles of the loaded scene, from the level's Transport content and their states kept with the
    /// global world.
    /// </summary>
    public class SceneVehiclesSpawnController : MonoBehaviour
    {
        private readonly List<(MonoBehaviour view, VehicleSaveModel state)> _vehicles = new List<(MonoBehaviour, VehicleSaveModel)>();

        public void Initialize()
        {
        }

        /// <summary>
        /// A vehicle without a saved state gets a new one at its place in the level's data.
        /// </summary>
        public void SpawnVehiclesOnSceneLoading()
        {
            var gameLogic = GameManager.Instance.DataManager.MainGameLogic;
            string scene = gameLogic.LevelManager.SelectedScene.SceneName;
            foreach (var data in gameLogic.LevelManager.SelectedScene.GetLevelContent(LevelContentType.Transport).Vehicles)
            {
                var states = gameLogic.GlobalWorldController.Vehicles;
                VehicleSaveModel state = states.FirstOrDefault(s => s.SceneName == scene && s.VehicleId == data.VehicleId);
                if (state == null)
                {
                    state = new VehicleSaveModel { SceneName = scene, VehicleId = data.VehicleId, Position = new[] { data.Position.x, data.Position.y, data.Position.z } };
                    states.Add(state);
                }
                GameObject go = AssetResourcesManager.InstantiateFromReference(data.Prefab, gameObject, false);
                go.transform.position = new Vector3(state.Position[0], state.Position[1], state.Position[2]);
                go.transform.localEulerAngles = new Vector3(0f, state.RotationY, 0f);
                var car = go.GetComponent<SceneCarViewController>();
                var view = (MonoBehaviour)car ?? go.GetComponent<SceneBoatViewController>();
                if (car != null)
                {
                    car.State = state;
                }
                else
                {
                    ((SceneBoatViewController)view).State = state;
                }
                _vehicles.Add((view, state));
            }
        }

        /// <summary>
        /// Writes where each vehicle stands into its state.
        /// </summary>
        public void StoreStates()
        {
            foreach (var (view, state) in _vehicles)
            {
                Vector3 position = view.transform.position;
                state.Position = new[] { position.x, position.y, position.z };
                state.RotationY = view.transform.localEulerAngles.y;
            }
        }

        /// <summary>
        /// The level's car goes back to its place in the level's data.
        /// </summary>
        public void RespawnCar()
        {
            var scene = GameManager.Instance.DataManager.MainGameLogic.LevelManager.SelectedScene;
            foreach (var data in scene.GetLevelContent(LevelContentType.Transport).Vehicles)
            {
                if (_vehicles.First(v => v.state.VehicleId == data.VehicleId).view is SceneCarViewController car)
                {
                    car.transform.position = data.Position;
                }
            }
        }

        /// <summary>
        /// Null when the scene has no vehicle.
        /// </summary>
        public MonoBehaviour FindNearestToPlayerVehicle(Vector3 playerPosition)
        {
            return _vehicles.Select(v => v.view).OrderBy(v => Vector3.Distance(v.transform.position, playerPosition)).FirstOrDefault();
        }

        public void ManualDestroy()
        {
            StoreStates();
            Destroy(gameObject);
        }
    }
}
