/*
 * Level-up dialog that shows the new level from ShowParams["new_level"] and a reward list built
 * from that level's data. ShowReward adds one reward widget for the XP points and one for each
 * reward item into the grid. It shows the hint only when item rewards exist, then repositions the
 * grid.
 */
using Controllers.MainManagers;
using UI.GameUi.GameWidgets;
using UI.UiBaseControllers;
using UnityEngine;

namespace UI.GameUi.GameDialogs
{
    public class LevelUpDialogView : UiBaseDialogView
    {
        [SerializeField]
        private UILabel _levelLabel;

        [SerializeField]
        private UILabel _hintLabel;

        [SerializeField]
        private UIGrid _uiGrid;

        [SerializeField]
        private GameObject _okButton;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            if (ShowParams != null)
            {
                // The cast needs a boxed int stored under "new_level".
                int level = (int)ShowParams["new_level"];

                _levelLabel.text = level.ToString();

                ShowReward(level);
            }

            UIEventListener.Get(_okButton).onClick += OnOkButtonClicked;
        }

        /// <summary>
        /// Ons the close button clicked.
        /// </summary>
        /// <param name="go">Go.</param>
        private void OnOkButtonClicked(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Shows the reward.
        /// </summary>
        /// <param name="level">Level.</param>
        private void ShowReward(int level)
        {
            // Level data is looked up with level - 1, so reaching level 5 shows the entry at index
            // 4.
            var data = ModelsManager.ModelsData.LevelsData.GetLevelData(level - 1);

            UiRewardWidget rewardWidget = GetRewardWidget();

            // The XP widget is always added first, so it leads the grid even when there are no
            // item rewards.
            rewardWidget.ShowItem("item_xp_point_icon", data.PointsReward);

            foreach(var item in data.ItemsReward)
            {
                UiRewardWidget itemRewardWidget = GetRewardWidget();
                itemRewardWidget.ShowItem(item.Key.BaseProperties.Icon, item.Value);
            }

            _hintLabel.enabled = data.ItemsReward.Count > 0;
            _uiGrid.Reposition();
        }

        private UiRewardWidget GetRewardWidget()
        {
            // Each call spawns a new "RewardItem" child under the grid, so every reward gets its
            // own widget.
            return Controllers.AssetResourcesManager.AddChildFromReference(_uiGrid.gameObject, "RewardItem").GetComponent<UiRewardWidget>();
        }
    }
}
