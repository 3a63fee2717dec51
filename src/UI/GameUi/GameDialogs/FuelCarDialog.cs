/*
 * Dialog for buying fuel for a car. A scroll bar picks how many units to add, from 1 up to the
 * room left in the tank, where the tank size is the max stack size of the "gasoline_cell" item.
 * Each slider change recomputes the amount, the "added/room" label and the price from that item's
 * shop price. Buying pays through GameMoney, adds the fuel to the car, logs the amount and resets
 * the slider, closing the dialog once the tank is full. A failed payment only logs a message.
 */
using Controllers.Characters.PlayerControllers;
using Controllers.World.Technics;
using Models.Items;
using UI.UiBaseControllers;
using UnityEngine;

namespace UI.GameUi.GameDialogs
{
    public class FuelCarDialog : UiBaseDialogView
    {
        /// <summary>
        /// The close window button.
        /// </summary>
        public GameObject CloseWindowButton;

        public GameObject BuyFuelButton;

        /// <summary>
        /// The scroll bar.
        /// </summary>
        [Space]
        public UIScrollBar ScrollBar;

        public UILabel AddFuelLabel;
        public UILabel NowInTankFuelLabel;
        public UILabel PriceLabel;

        private SceneCarViewController _carViewController;
        private EventDelegate _scrollEventDelegate;

        /// <summary>
        /// _currentFuel is the car's approximate level and _maxToAddFuel is the room left;
        /// ResetValues refreshes both.
        /// </summary>
        private float _currentFuel, _maxToAddFuel;
        /// <summary>
        /// _maxFuel is the tank size taken from the gasoline item; _currentToAddFuel is the amount
        /// the slider currently selects.
        /// </summary>
        private int _maxFuel, _currentToAddFuel;

        private ItemBase _gasolineItem;

        /// <summary>
        /// The price of _currentToAddFuel is kept so the buy handler charges what the label showed.
        /// </summary>
        private int _currentPrice;

        private PlayerViewController _player;

        protected override void OnInitialize()
        {
            UIEventListener.Get(CloseWindowButton).onClick += CloseWindow;
            UIEventListener.Get(BuyFuelButton).onClick += OnBuyFuelButtonClicked;

            _player = GameManager.DataManager.MainGameLogic.LevelManager.Player;

            object carViewController;
            // Without "carViewController", the fuel values stay unset and only the handlers are
            // attached.
            if (ShowParams.TryGetValue("carViewController", out carViewController))
            {
                _carViewController = carViewController as SceneCarViewController;

                _gasolineItem = Models.FactoryManager.ItemBasePool.GetItem("gasoline_cell");
                _maxFuel = _gasolineItem.BaseProperties.MaxInSlot;

                // ResetValues must run before OnScrollBarChanged, because the slider mapping reads
                // _maxToAddFuel.
                ResetValues();
                OnScrollBarChanged();
            }

            // The delegate is kept in a field so OnClose can remove this same instance from
            // onChange.
            _scrollEventDelegate = new EventDelegate(OnScrollBarChanged);
            ScrollBar.onChange.Add(_scrollEventDelegate);
        }

        private void ResetValues()
        {
            _currentFuel = _carViewController.GetApproxGasLevel();
            // For example, a tank size of 100 with 30 already in it leaves 70 units of room.
            _maxToAddFuel = _maxFuel - _currentFuel;
            NowInTankFuelLabel.text = _currentFuel.ToString();
            // Moving the slider back to 0 selects the minimum amount again.
            ScrollBar.value = 0f;
        }

        private int GetFuelToAddFromSlider()
        {
            // Maps the slider's 0..1 onto 1..room. With room 70: 0 gives 1, 0.5 gives
            // floor(34.5)+1 = 35, and 1 gives floor(69)+1 = 70. A full tank gives 0.
            return Mathf.FloorToInt(Mathf.Min(ScrollBar.value * (_maxToAddFuel - 1f) + 1, _maxToAddFuel));
        }

        /// <summary>
        /// Raises the scroll bar changed event.
        /// </summary>
        private void OnScrollBarChanged()
        {
            _currentToAddFuel = GetFuelToAddFromSlider();
            AddFuelLabel.text = string.Format("{0}/{1}", _currentToAddFuel, _maxToAddFuel);
            // For example, 35 units at a shop price of 4 cost 140.
            _currentPrice = _currentToAddFuel * _gasolineItem.BaseProperties.ShopPrice.Value;
            PriceLabel.text = _currentPrice.ToString();
        }

        /// <summary>
        /// Raises the buy fuel button clicked event.
        /// </summary>
        /// <param name="go">GameObject</param>
        private void OnBuyFuelButtonClicked(GameObject go)
        {
            // If PayPrice returns false, the car, the slider and the values are left unchanged.
            if (GameManager.DataManager.ShopManager.GameMoney.PayPrice(_currentPrice))
            {
                _carViewController.AddFuel(_currentToAddFuel);
                _player.PlayerUiController.ShowLogText(Localization.Get("ui-car_fuel_tank_added") + " " + _currentToAddFuel);
                // ResetValues rereads the car's level, so the room shrinks by the amount just
                // bought.
                ResetValues();
                // The dialog closes only when the reread level equals the tank size exactly.
                if (_currentFuel == _maxFuel)
                {
                    CloseWindow(this.gameObject);
                }
            }
            else
            {
                _player.PlayerUiController.ShowLogText(Localization.Get("ui-not_enough_coins"));
            }
        }

        /// <summary>
        /// Raises the close event.
        /// </summary>
        public override void OnClose()
        {
            base.OnClose();
            // The null checks let closing proceed even if OnInitialize never created the delegate
            // or the scroll bar is gone.
            if (_scrollEventDelegate != null && ScrollBar != null)
            {
                ScrollBar.onChange.Remove(_scrollEventDelegate);
            }

        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        /// <param name="go">Game Object</param>
        private void CloseWindow(UnityEngine.GameObject go)
        {
            Close();
        }
    }
}
