using UnityEngine;

namespace UI.GameUi.GameWidgets
{
    /// <summary>
    /// One of the character's stats in the stats dialog: the global player's current value of its StatName.
    /// </summary>
    public class UpgradableStatView : MonoBehaviour
    {
        public UILabel ValueLabel;
        public string StatName;

        public void UpdateView()
        {
            var player = Controllers.GameManager.Instance.DataManager.MainGameLogic.GlobalWorldController.PlayerController;
            switch (StatName)
            {
                case "level":
                    ValueLabel.text = player.PlayerSkillsController.PlayerLevel.ToString();
                    break;
            }
        }
    }
}
