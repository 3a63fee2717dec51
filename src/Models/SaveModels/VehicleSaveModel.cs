namespace Models.SaveModels
{
    /// <summary>
    /// A vehicle of a scene: where it stands, its fuel and whether its headlight is on.
    /// </summary>
    public class VehicleSaveModel
    {
        public string SceneName;
        public string VehicleId;
        public float[] Position;
        public float RotationY;
        public float Fuel = 10f;
        public bool HeadlightOn;
    }
}
