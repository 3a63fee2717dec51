using System.Collections.Generic;
using Controllers.Characters.PlayerControllers;
using static Controllers.MainManagers.ModelsManager;
using Models;
using Models.Interactive.Interfaces;
using Models.MarketItems;
using UI.GameUi.Market;
using UnityEngine;

namespace Controllers.World
{
    /// <summary>
    /// The market of a level: used, it opens the market panel. The panel holds one too, which gives it its items;
    /// an item clicked there is bought with coins into the inventory, or sold from the inventory for coins.
    /// </summary>
    public class MarketController : MonoBehaviour, IBaseInteractive
    {
        private MarketPanel _panel;

        private void Awake()
        {
            _panel = GetComponent<MarketPanel>();
            _panel?.SetMarketItems(this, ModelsData.MarketItems);
        }

        public bool Use(PlayerViewController pvc = null)
        {
            GameManager.Instance.DisplayManager.ShowPanelView("MarketPanel");
            return true;
        }

        public void OnItemClicked(MarketItem item)
        {
            var player = GameManager.Instance.DataManager.MainGameLogic.GlobalWorldController.PlayerController;
            var money = GameManager.Instance.DataManager.ShopManager.GameMoney;
            if (item.Type == MarketItemType.ToPlayer)
            {
                var itemBase = FactoryManager.ItemBasePool.GetItem(item.ItemTemplate.Name);
                if (player.Inventory.GetFreeCapacity(itemBase) > 0 && money.PayPrice(item.GetPrice()))
                {
                    player.Inventory.AddItem(itemBase, 1);
                }
            }
            else if (player.Inventory.RemoveItem(item.ItemTemplate.Name, 1))
            {
                money.Coins += item.GetPrice();
            }
            _panel.Refresh();
        }
    }
}
