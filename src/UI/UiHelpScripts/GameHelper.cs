namespace UI.UiHelpScripts
{
    /// <summary>
    /// Helpers for the game's item icons.
    /// </summary>
    public static class GameHelper
    {
        public static void SetSprite(UISprite sprite, string spriteName)
        {
            sprite.spriteName = spriteName;
        }

        /// <summary>
        /// Icons are square: the sprite takes the height and as much width, up to maxWidth.
        /// </summary>
        public static void SetSpriteSizeByHeight(UISprite sprite, int height, int maxWidth)
        {
            sprite.height = height;
            sprite.width = System.Math.Min(height, maxWidth);
        }
    }
}
