namespace UI.GameUi.GameInventory
{
    /// <summary>
    /// Which block the inventory panel shows on its right: the inbox, or the custom panel it was opened with.
    /// </summary>
    public enum PlayerInventoryRightButtonBlockState
    {
        Inbox,
        EquipmentPanel
    }
}
