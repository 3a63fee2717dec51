namespace Controllers.World.Technics.TransportCustomization
{
    /// <summary>
    /// The driver's input to a boat: throttle and steering, each -1..1.
    /// </summary>
    public class BoatDrivingControls
    {
        public float AccelerationValue;
        public float SteeringValue;
    }
}
