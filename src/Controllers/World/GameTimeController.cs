namespace Controllers.World
{
    /// <summary>
    /// The level's day clock: the time in seconds into the day cycle, which starts again after a full cycle.
    /// </summary>
    public class GameTimeController
    {
        public const float FullCycleTime = 1440f;

        public const float MorningTime = 360f;

        public static GameTimeController Instance { get; private set; }

        public float CurrentTime { get; set; } = MorningTime;

        public GameTimeController()
        {
            Instance = this;
        }

        public float GetFullCycleTime()
        {
            return FullCycleTime;
        }

        public void Tick(float deltaTime)
        {
            CurrentTime = (CurrentTime + deltaTime) % FullCycleTime;
        }
    }
}
