using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// What a converter makes of what: ingredients and results by item name with their amounts, and the kinds of
    /// converter that use it.
    /// </summary>
    public class ConversionRecipe
    {
        public enum RecipeType
        {
            Workbench,
            GardenBed
        }

        public Dictionary<string, int> Ingredients = new Dictionary<string, int>();
        public Dictionary<string, int> ResultItems = new Dictionary<string, int>();
        public List<RecipeType> Types = new List<RecipeType>();
    }
}
