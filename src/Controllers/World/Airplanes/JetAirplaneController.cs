/*
 * Top-level control for a jet model. On Awake it initializes the engine and light controllers,
 * leaving sounds muted and lights off. It forwards chassis and door commands to
 * MovingPartController instances.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Controllers.World.Airplanes
{
    public class JetAirplaneController : MonoBehaviour
    {
        public AirplaneLightsControllerAdvanced LightController;
        public AirplaneEnginesController EnginesController;

        public List<MovingPartController> ChassisMoveControllers;
        public MovingPartController LeftDoorController;
        public MovingPartController RightDoorController;

        void Awake()
        {
            EnginesController.Initialize();
            LightController.Initialize();

        }

        void Update()
        {

        }

        public void ChassisDown()
        {
            // Every chassis part moves over the same 2 seconds, so they start and finish together.
            foreach (var controller in ChassisMoveControllers)
            {
                controller.Open(2);
            }
        }

        public void ChassisUp()
        {
            foreach (var controller in ChassisMoveControllers)
            {
                controller.Close(2);
            }
        }

        public void ChassisInstantDown()
        {
            foreach (var controller in ChassisMoveControllers)
            {
                // 0.01 s is shorter than a frame at 60 fps, so the first coroutine step clamps to
                // the end angle and the chassis snaps open almost at once.
                controller.Open(0.01f);
            }
        }

        public void ChassisInstantUp()
        {
            foreach (var controller in ChassisMoveControllers)
            {
                controller.Close(0.01f);
            }
        }

        public void OpenLeftDoor()
        {
            LeftDoorController.Open(2);
        }

        public void CloseLeftDoor()
        {
            LeftDoorController.Close(2);
        }

        public void OpenRightDoor()
        {
            RightDoorController.Open(2);
        }

        public void CloseRightDoor()
        {
            RightDoorController.Close(2);
        }
    }
}
