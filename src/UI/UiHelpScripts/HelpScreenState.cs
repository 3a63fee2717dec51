namespace UI.UiHelpScripts
{
    /// <summary>
    /// What the help dialog shows: the categories, a category's items, or an item's screen.
    /// </summary>
    public enum HelpScreenState
    {
        Categories,
        Items,
        SelectedItem
    }
}
