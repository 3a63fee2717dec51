namespace UI.GameUi.GameInventory
{
    /// <summary>
    /// Which block the inventory panel shows on its right: the inbox, the custom panel it was opened with, or an
    /// object's panel.
    /// </summary>
    public enum PlayerInventoryRightButtonBlockState
    {
        Inbox,
        EquipmentPanel,
        ObjectPanel
    }
}
