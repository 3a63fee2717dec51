/*
 * These tests check the airplane controllers for lights, engines, and moving gear and doors. Each
 * test builds the controller objects by hand and sets up their references. It then advances engine
 * frames with Run or EngineLoop.Step and reads back what is visible: halo and light state, sound
 * pitch and volume, and the angles and scales of transforms. Every expected number comes from how
 * far the time steps have gone, so changing a step size or duration changes which state is caught.
 */
using System.Collections.Generic;
using System.Linq;
using Controllers.World.Airplanes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AirplaneTests : SceneTest
    {
        /// <summary>
        /// The halo is a separate root object and the Light sits on the controller's own object, so
        /// IsLit can check the two independently.
        /// </summary>
        private static AirplaneLightController NewLight(string name, Component parent)
        {
            var light = Add<AirplaneLightController>(name, parent);
            light.LightHalo = new GameObject(name + "Halo");
            light.LightSource = light.gameObject.AddComponent<Light>();
            return light;
        }

        /// <summary>
        /// A light counts as lit only when its halo is active and its light source is enabled; one
        /// without the other fails.
        /// </summary>
        private static bool IsLit(AirplaneLightController light) => light.LightHalo.activeSelf && light.LightSource.enabled;

        [Fact]
        public void AllLightsOnLightEveryLightAndTheBlinkersBlinkWithTheirTimes()
        {
            var lights = Add<AirplaneLightsControllerAdvanced>("Lights");
            // Every public field of the advanced controller gets a new light named after the
            // field. The cast on the next step therefore assumes all of those fields are light
            // controllers.
            var fields = typeof(AirplaneLightsControllerAdvanced).GetFields();
            foreach (var field in fields)
            {
                field.SetValue(lights, NewLight(field.Name, lights));
            }
            var all = fields.Select(f => (AirplaneLightController)f.GetValue(lights)).ToList();

            // Turning all lights on lights them at once, before any frame has run.
            lights.TurnOnAllLights(true);
            Assert.All(all, l => Assert.True(IsLit(l)));

            // The first frame lights each blinker for its on time, then it stays dark for its off time.
            EngineLoop.Step(0.01f);
            // At 0.21 s both beacons have already gone dark while the steady landing light stays
            // on, so their on time is shorter than this.
            EngineLoop.Step(0.2f);
            Assert.False(IsLit(lights.BeaconTopBlinker));
            Assert.False(IsLit(lights.BeaconBottomBlinker));
            Assert.True(IsLit(lights.LandingCenter));
            // At 1.76 s the top beacon is lit again but the bottom one is not, so the two beacons
            // keep different timings.
            EngineLoop.Step(1.55f);
            Assert.True(IsLit(lights.BeaconTopBlinker));
            Assert.False(IsLit(lights.BeaconBottomBlinker));
            Assert.True(IsLit(lights.NavigationLeftBlinker));

            // Switching off must also clear blink mode; the two seconds of frames check that no
            // blinker comes back on by itself.
            lights.TurnOnAllLights(false);
            Run(2f, 0.1f);
            Assert.All(all, l => Assert.False(IsLit(l) || l.BlinkModeOn));
        }

        [Fact]
        public void EnginesRunUpToThePitchOfThePowerAndTurnThePropellers()
        {
            var engines = Add<AirplaneEnginesController>("Engines");
            engines.EnginesSound = engines.gameObject.AddComponent<AudioSource>();
            engines.EnginesSoundLowFreq = Add<AudioSource>("LowFreq", engines);
            engines.RightEngineRotationObject = Add<Transform>("RightPropeller", engines);
            engines.LeftEngineRotationObject = Add<Transform>("LeftPropeller", engines);
            engines.RightEngineExhaustObject = Add<Transform>("RightExhaust", engines);
            engines.LeftEngineExhaustObject = Add<Transform>("LeftExhaust", engines);

            // Before StartEngines nothing moves: the propeller stays at 0 degrees and the exhaust
            // scale stays at 1.
            Run(0.5f);
            Assert.Equal(0f, engines.RightEngineRotationObject.localEulerAngles.z);
            Assert.Equal(1f, engines.LeftEngineExhaustObject.localScale.z);

            engines.StartEngines();
            // After 2.1 s of start-up the main sound has reached an idle pitch of 0.7.
            Run(2.1f);
            Assert.Equal(0.7f, engines.EnginesSound.pitch, 2);
            // Power 0.5 raises the target pitch gradually: it is between 1 and 1.6 after 0.5 s and
            // just under 1.85 after 1.05 s.
            engines.SetRpmByPower(0.5f, 1f);
            Run(0.5f);
            Assert.InRange(engines.EnginesSound.pitch, 1f, 1.6f);
            Run(0.55f);
            // The last step stops just short of 1.85.
            Assert.InRange(engines.EnginesSound.pitch, 1.78f, 1.85f);
            Assert.Equal(0.75f, engines.EnginesSoundLowFreq.volume, 3);

            // Over a 0.1 s frame the propeller turns by pitch × 50 degrees, wrapped into 0–360,
            // and the exhaust length follows pitch/3 between 0.1 and 0.5. At pitch 1.8 that is a
            // 90-degree turn and an exhaust of 0.1 + 0.4 × 0.6 = 0.34.
            float angle = engines.LeftEngineRotationObject.localEulerAngles.z;
            EngineLoop.Step(0.1f);
            Assert.Equal(Mathf.Repeat(angle + engines.EnginesSound.pitch * 50f, 360f), engines.LeftEngineRotationObject.localEulerAngles.z, 1);
            Assert.Equal(Mathf.Lerp(0.1f, 0.5f, engines.EnginesSound.pitch / 3f), engines.RightEngineExhaustObject.localScale.z, 3);
        }

        /// <summary>
        /// The start angles act as the closed pose. Only the chosen axis is driven toward
        /// OpenedAngle, and the other two axes must keep their start values.
        /// </summary>
        private static MovingPartController NewPart(string name, MoveOnAxis axis, float opened, Vector3 start)
        {
            var part = Add<MovingPartController>(name);
            part.RotationAxis = axis;
            part.OpenedAngle = opened;
            part.transform.localEulerAngles = start;
            return part;
        }

        [Fact]
        public void GearAndDoorsEndOnTheirAnglesKeepingTheOtherAxes()
        {
            var jet = Add<JetAirplaneController>("Jet");
            var gear = NewPart("Gear", MoveOnAxis.X, 80f, new Vector3(0f, 30f, 0f));
            jet.ChassisMoveControllers = new List<MovingPartController> { gear };
            jet.LeftDoorController = NewPart("LeftDoor", MoveOnAxis.Y, 110f, new Vector3(5f, 0f, 7f));
            jet.RightDoorController = NewPart("RightDoor", MoveOnAxis.Z, 45f, Vector3.zero);

            jet.ChassisDown();
            jet.OpenLeftDoor();
            jet.OpenRightDoor();
            Run(1f);
            // Halfway through the motion the gear is partway open, between 30 and 50 of its 80
            // degrees, so the move is gradual rather than instant.
            Assert.InRange(gear.transform.localEulerAngles.x, 30f, 50f);
            Run(1.1f);
            AssertNear(new Vector3(80f, 30f, 0f), gear.transform.localEulerAngles);
            AssertNear(new Vector3(5f, 110f, 7f), jet.LeftDoorController.transform.localEulerAngles);
            AssertNear(new Vector3(0f, 0f, 45f), jet.RightDoorController.transform.localEulerAngles);

            // Closing drives each part back to its start angles on the moving axis while the other
            // axes still hold.
            jet.ChassisUp();
            jet.CloseLeftDoor();
            Run(2.1f);
            AssertNear(new Vector3(0f, 30f, 0f), gear.transform.localEulerAngles);
            AssertNear(new Vector3(5f, 0f, 7f), jet.LeftDoorController.transform.localEulerAngles);

            // The instant variant reaches the full 80 degrees within a single 1/30 s frame.
            jet.ChassisInstantDown();
            EngineLoop.Step(1f / 30f);
            Assert.Equal(80f, gear.transform.localEulerAngles.x, 3);
        }
    }
}
