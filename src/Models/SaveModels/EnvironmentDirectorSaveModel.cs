namespace Models.SaveModels
{
    /// <summary>
    /// The level's time of day, in seconds into the day cycle.
    /// </summary>
    public class EnvironmentDirectorSaveModel
    {
        public float DayTime;
    }
}
