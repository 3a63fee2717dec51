using System.Collections.Generic;
using Controllers.World.Technics;
using UI.GameUi.GameWidgets;
using UI.UiBaseControllers;
using UI.UiHelpScripts;
using UnityEngine;

namespace UI.GameUi.GameDialogs
{
    /// <summary>
    /// Character stats dialog that shows the stats grid and a close button.
    /// </summary>
    public class UiCharacterStatsDialogView : UiBaseDialogView
    {
        /// <summary>
        /// The stats category button.
        /// </summary>
        public GameObject StatsCategoryButton;

        /// <summary>
        /// The stats grid placer.
        /// </summary>
        public UIGrid StatsGridPlacer;

        /// <summary>
        /// The stat item prefab.
        /// </summary>
        public GameObject StatItemPrefab;

        /// <summary>
        /// The close window button.
        /// </summary>
        public GameObject CloseWindowButton;

        /// <summary>
        /// The stat views.
        /// </summary>
        private List<UpgradableStatView> _statViews;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            InitStats();

            UIEventListener.Get(CloseWindowButton).onClick += OnCloseClicked;

            // Passed null because no button is involved. It only activates the stats grid.
            OnStatsClicked(null);
        }

        /// <summary>
        /// Initializes the stats.
        /// </summary>
        private void InitStats()
        {
            // The stat views are the children that the grid already holds.
            _statViews = new List<UpgradableStatView>(StatsGridPlacer.GetComponentsInChildren<UpgradableStatView>(true));
            StatsGridPlacer.Reposition();
            UpdateStats();
        }

        /// <summary>
        /// Updates the stats view.
        /// </summary>
        private void UpdateStats()
        {
            // Refreshes every view in _statViews.
            foreach (UpgradableStatView view in _statViews)
            {
                view.UpdateView();
            }
        }

        /// <summary>
        /// Ons the stats clicked.
        /// </summary>
        /// <param name="go">Go.</param>
        private void OnStatsClicked(GameObject go)
        {
            StatsGridPlacer.gameObject.SetActive(true);
        }

        /// <summary>
        /// Ons the close clicked.
        /// </summary>
        /// <param name="go">Go.</param>
        private void OnCloseClicked(GameObject go)
        {
            Close();
        }
    }
}
