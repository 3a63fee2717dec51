/*
 * Builds the market list and switches it between buy and sell views. SetMarketItems stores the
 * controller, creates one MarketItemView child for each item whose unlock level the player has
 * reached, and then shows the ToPlayer category, which the buy tab selects. Every created entry is
 * kept in _itemsGo. Switching category only toggles each entry's active state by its Type, then
 * re-lays out the grid and resets the scroll. Refresh updates the prices of all entries, including
 * hidden ones.
 */
using System.Collections.Generic;
using Controllers;
using Controllers.World;
using Controllers.MainManagers;
using Models;
using Models.MarketItems;
using UI.UiBaseControllers;
using UnityEngine;

namespace UI.GameUi.Market
{
	public class MarketPanel : UiBasePanelView
	{
		public GameObject BuyCategoryButton;
		public UISprite BuyCategoryBackground;
		public GameObject SellCategoryButton;
		public UISprite SellCategoryBackground;
		public UIGrid MainGrid;
		public UIScrollView ScrollView;

		private MarketController _marketController;

		/// <summary>
		/// Holds every created entry keyed by its MarketItem; both Refresh and SelectType walk it.
		/// </summary>
		private readonly Dictionary<MarketItem , MarketItemController> _itemsGo = new Dictionary<MarketItem , MarketItemController>();

		protected override void OnInitialize()
		{
			UIEventListener.Get(BuyCategoryButton).onClick += OnBuyCategoryClicked;
			UIEventListener.Get(SellCategoryButton).onClick += OnSellCategoryClicked;
		}

		public void SetMarketItems(MarketController controller , Dictionary<string , MarketItem> marketItems)
		{
			// The controller must be stored before InitializeItems runs, because each entry's Init
			// receives _marketController.
			_marketController = controller;
			InitializeItems(marketItems);
			SelectType(MarketItemType.ToPlayer);
		}

		public void Refresh()
		{
			foreach (var marketItem in _itemsGo)
				marketItem.Value.Refresh();
		}

		private void InitializeItems(Dictionary<string , MarketItem> marketItems)
		{
			var playerLevel = GameManager.DataManager.MainGameLogic.GlobalWorldController.PlayerController.PlayerSkillsController.PlayerLevel;

			foreach (var marketTemplate in marketItems)
			{
				// Items whose unlock level is above the player's level get no entry at all. For
				// example, a level 5 player skips an item needing level 6 but gets one needing
				// level 5.
				if(marketTemplate.Value.ItemTemplate.PlayerLevelToUnlock > playerLevel)
					continue;

				GameObject item = AssetResourcesManager.AddChildFromReference(MainGrid.gameObject , "MarketItemView");
				_itemsGo[marketTemplate.Value] = item.GetComponent<MarketItemController>();
				_itemsGo[marketTemplate.Value].Init(marketTemplate.Value,  _marketController);
				// Links the entry to the panel's scroll view so that dragging the entry scrolls
				// the list.
				item.GetComponent<UIDragScrollView>().scrollView = ScrollView;
			}
		}

		private void SelectType(MarketItemType type)
		{
			if (type == MarketItemType.ToPlayer)
			{
				// The selected tab gets button_flat_1 and the other tab gets button_flat_2.
				BuyCategoryBackground.spriteName = "button_flat_1";
				SellCategoryBackground.spriteName = "button_flat_2";
			}
			else
			{
				SellCategoryBackground.spriteName = "button_flat_1";
				BuyCategoryBackground.spriteName = "button_flat_2";
			}

			foreach (var marketItemController in _itemsGo)
				marketItemController.Value.gameObject.SetActive(marketItemController.Key.Type == type);

			// Lays the grid out again for the new set of active entries, and ResetPosition returns
			// the scroll to its start.
			MainGrid.Reposition();
			ScrollView.ResetPosition();
		}

		private void OnBuyCategoryClicked(GameObject go)
		{
			SelectType(MarketItemType.ToPlayer);
		}

		private void OnSellCategoryClicked(GameObject go)
		{
			SelectType(MarketItemType.FromPlayer);
		}

		private void OnDestroy()
		{
			// Removes the tab handlers added in OnInitialize.
			UIEventListener.Get(BuyCategoryButton).onClick -= OnBuyCategoryClicked;
			UIEventListener.Get(SellCategoryButton).onClick -= OnSellCategoryClicked;
		}
	}
}
