using UnityEngine;

namespace UI.GameUi.GameWidgets
{
    /// <summary>
    /// One of the character's stats in the stats dialog, with its level in a label.
    /// </summary>
    public class UpgradableStatView : MonoBehaviour
    {
        public UILabel ValueLabel;
        public int Value;

        public void UpdateView()
        {
            ValueLabel.text = Value.ToString();
        }
    }
}
