/*
 * A growing bed whose input accepts only the ingredients of recipes tagged GardenBed. StartAction
 * picks the first such recipe the input can pay for, takes its ingredients and sets the work
 * status running. Update then advances progress by frame time over GrowTime, and when progress
 * reaches 1 it adds the recipe's results to the output. Use opens the GardenBedPanel with both
 * inventories.
 */
using System.Collections.Generic;
using System.Linq;
using Controllers.Characters.PlayerControllers;
using Controllers.InventoryData;
using Controllers.MainManagers.ModelViewEvent;
using Models;
using Models.Interactive.Interfaces;
using UI.GameUi.GameInventory;
using UnityEngine;
using static Controllers.MainManagers.ModelsManager;

namespace Controllers.World.Technics
{
    /// <summary>
    /// A garden bed: started, it grows what a garden-bed recipe makes of its input over GrowTime, publishing
    /// "on_progress_changed" as it goes, and puts the harvest into its output.
    /// </summary>
    public class GardenBed : MonoBehaviour, IStartable, IBaseInteractive
    {
        public float GrowTime = 60f;

        /// <summary>
        /// The allowed input is fixed when the bed is created: every ingredient name of every
        /// GardenBed recipe in ModelsData at that moment.
        /// </summary>
        public Inventory InputInventory { get; } = new Inventory(4, ModelsData.ConversionRecipe.Values
            .Where(recipe => recipe.Types.Contains(ConversionRecipe.RecipeType.GardenBed)).SelectMany(recipe => recipe.Ingredients.Keys).ToArray());

        public Inventory OutputInventory { get; } = new Inventory(4);

        private readonly ModelViewEventLink _modelViewEventLink = new ModelViewEventLink();
        private readonly WorkStatus _workStatus = new WorkStatus();
        private ConversionRecipe _recipe;

        public ModelViewEventLink GetModelViewEventLink() => _modelViewEventLink;

        public WorkStatus GetWorkStatus() => _workStatus;

        /// <summary>
        /// Starts only when the input holds a recipe's ingredients, which it takes.
        /// </summary>
        public void StartAction()
        {
            // Recipes are tried in ModelsData order, and the first one whose ingredients are all
            // present in the needed amounts is chosen. For example, a recipe needing 2 seeds and 1
            // water accepts an input holding 3 seeds and 1 water.
            _recipe = ModelsData.ConversionRecipe.Values.FirstOrDefault(recipe => recipe.Types.Contains(ConversionRecipe.RecipeType.GardenBed) &&
                recipe.Ingredients.All(i => InputInventory.HasItemAmount(i.Key) >= i.Value));
            if (_workStatus.OnProgress || _recipe == null)
            {
                return;
            }
            // Ingredients are taken only after both checks pass, so a refused start leaves the
            // input as it was.
            foreach (var ingredient in _recipe.Ingredients)
            {
                InputInventory.RemoveItem(ingredient.Key, ingredient.Value);
            }
            _workStatus.OnProgress = true;
            _workStatus.Progress = 0f;
            _modelViewEventLink.Publish("on_progress_changed", 0f);
        }

        public bool Use(PlayerViewController pvc = null)
        {
            // pvc is dereferenced below, so callers must pass the player even though the parameter
            // defaults to null.
            var panel = (ItemConvertPanel)GameManager.Instance.DisplayManager.ShowPanelView("GardenBedPanel");
            panel.SetConverterObject(this);
            panel.SetInventories(null, InputInventory, OutputInventory);
            pvc.PlayerUiController.GameScreenView.PlayerInventoryInteractionPanel.ShowWithObject(panel, InputInventory);
            return true;
        }

        private void Update()
        {
            if (!_workStatus.OnProgress)
            {
                return;
            }
            // Progress grows by deltaTime / GrowTime each frame and is capped at 1. With GrowTime
            // 60 and 0.5 s frames, it rises by about 0.0083 a frame and completes after 120
            // frames.
            _workStatus.Progress = Mathf.Min(1f, _workStatus.Progress + Time.deltaTime / GrowTime);
            if (_workStatus.Progress >= 1f)
            {
                // OnProgress is cleared before the harvest, so the early return stops later frames
                // and the results are added only once.
                _workStatus.OnProgress = false;
                foreach (var result in _recipe.ResultItems)
                {
                    OutputInventory.AddItem(FactoryManager.ItemBasePool.GetItem(result.Key), result.Value);
                }
            }
            // Published on every running frame, including the final one carrying 1, so listeners
            // see completion.
            _modelViewEventLink.Publish("on_progress_changed", _workStatus.Progress);
        }
    }
}
