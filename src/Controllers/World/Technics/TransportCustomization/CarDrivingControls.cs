namespace Controllers.World.Technics.TransportCustomization
{
    /// <summary>
    /// The driver's input to a car: throttle (forward positive) and steering (right positive), each about -1..1.
    /// </summary>
    public class CarDrivingControls
    {
        public float AccelModifier;
        public float SteeringModifier;
    }
}
