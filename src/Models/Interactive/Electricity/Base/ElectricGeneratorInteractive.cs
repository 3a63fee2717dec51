using System.Collections.Generic;
using Controllers.Characters.PlayerControllers;
using Models.Interactive.Interfaces;
using UnityEngine;

namespace Models.Interactive.Electricity.Base
{
    /// <summary>
    /// A generator: its power, the fuel it uses, and the power control unit it feeds. Used, it opens its panel.
    /// </summary>
    public class ElectricGeneratorInteractive : MonoBehaviour, IBaseInteractive
    {
        public float Power;
        public float FuelConsumption;
        public string ParentPcuId;

        public string GetParentPcuId()
        {
            return ParentPcuId;
        }

        public void SetPcu(string pcuId)
        {
            ParentPcuId = pcuId;
        }

        public bool Use(PlayerViewController pvc = null)
        {
            Controllers.GameManager.Instance.DisplayManager.ShowPanelView("GeneratorPanel", new Dictionary<string, object> { { "model", this } });
            return true;
        }
    }
}
