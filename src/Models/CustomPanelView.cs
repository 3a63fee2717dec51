namespace Models
{
    /// <summary>
    /// The data of a custom panel that the inventory panel shows: its title.
    /// </summary>
    public class CustomPanelView
    {
        public string Title;
    }
}
