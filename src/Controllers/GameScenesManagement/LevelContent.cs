using Models.Enums;

namespace Controllers.GameScenesManagement
{
    /// <summary>
    /// A kind of content that a game level declares.
    /// </summary>
    public class LevelContent
    {
        public LevelContentType ContentType;
    }
}
