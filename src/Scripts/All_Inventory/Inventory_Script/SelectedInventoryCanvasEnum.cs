namespace Scripts.All_Inventory.Inventory_Script
{
    /// <summary>
    /// Выбранный канвас для инвентаря
    /// </summary>
    public enum SelectedInventoryCanvasEnum
    {
        /// <summary>
        /// Инвентарь пользователя
        /// </summary>
        UserInventoryCanvas,

        /// <summary>
        /// Сундук
        /// </summary>
        ChestInventoryCanvas,

        /// <summary>
        /// Торговец
        /// </summary>
        TraderInventoryCanvas,

        /// <summary>
        /// Обычный инвентарь
        /// </summary>
        Default
    }
}
