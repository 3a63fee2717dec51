/*
 * Shows one market entry. Init looks up the item's ItemBase by template name to fill the icon,
 * localized title and price, and registers a click handler that forwards the MarketItem to the
 * MarketController. Refresh rereads only the price; the icon and title stay as Init set them.
 */
using Controllers.World;
using Models;
using Models.Items;
using Models.MarketItems;
using Controllers;
using UI.UiBaseControllers;
using UI.UiHelpScripts;
using UnityEngine;

namespace UI.GameUi.Market
{
	public class MarketItemController : MonoBehaviour
	{
		public UISprite Icon;
		public UILabel Title;
		public UILabel Price;

		private MarketItem _item;
		private ItemBase _itemBase;
		private MarketController _marketController;

		public void Init(MarketItem item, MarketController marketController)
		{
			_marketController = marketController;
			_item = item;
			_itemBase = FactoryManager.ItemBasePool.GetItem(_item.ItemTemplate.Name);

			GameHelper.SetSprite(Icon, _itemBase.BaseProperties.Icon);
			Title.text = Localization.Get(_itemBase.BaseProperties.LocalizedName);
			Price.text = _item.GetPrice().ToString();
			// The handler is added with +=, so each extra Init call on the same object adds
			// another click forward.
			UIEventListener.Get(gameObject).onClick += Clicked;
		}

		public void Refresh()
		{
			Price.text = _item.GetPrice().ToString();
		}

		private void Clicked(GameObject go)
		{
			_marketController.OnItemClicked(_item);
		}
	}
}
