using System.Collections.Generic;
using Controllers.Characters.PlayerControllers;
using Models.Interactive.Electricity.Base;
using Models.Interactive.Interfaces;
using UnityEngine;

namespace Models.Interactive.Electricity
{
    /// <summary>
    /// A lamp that shines in one of its colours. Used, it opens its panel with its consumer part.
    /// </summary>
    public class ElectricHomeRgbLampInteractive : MonoBehaviour, IBaseInteractive
    {
        public Light Light;
        public List<Color> Colors = new List<Color>();

        public void SetColor(Color color)
        {
            Light.color = color;
        }

        public bool Use(PlayerViewController pvc = null)
        {
            Controllers.GameManager.Instance.DisplayManager.ShowPanelView("RgbLampPanel",
                new Dictionary<string, object> { { "consumer", GetComponent<ElectricConsumerComponent>() }, { "rgbLamp", this } });
            return true;
        }
    }
}
