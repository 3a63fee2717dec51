/*
 * Maps colour names to hex strings and parses them into Unity colours on each request.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Models.StaticData
{
    /// <summary>
    /// The interface's named colours.
    /// </summary>
    public static class GameColorSchemesData
    {
        private static readonly Dictionary<string, string> Colors = new Dictionary<string, string>
        {
            { "item_holder_selected", "#7FD44C" },
            { "item_holder_unselected", "#FFFFFF" }
        };

        public static Color GetColor(string name)
        {
            // A name missing from Colors throws KeyNotFoundException here.
            ColorUtility.TryParseHtmlString(Colors[name], out Color color);
            return color;
        }
    }
}
