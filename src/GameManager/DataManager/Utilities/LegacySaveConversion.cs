using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace GameManager.DataManager.Utilities
{
    /// <summary>
    /// Reads the save of the earlier versions: a plain file with an item id and a count a line.
    /// </summary>
    public static class LegacySaveConversion
    {
        private static string LegacySavePath => Path.Combine(Application.persistentDataPath, "LegacyInventory.txt");

        public static bool HasLegacySave()
        {
            return File.Exists(LegacySavePath);
        }

        /// <summary>
        /// The file is removed once read, so its items are granted once. Without a file the result is empty.
        /// </summary>
        public static Dictionary<string, int> ScanAndReturnLegacySaveItems()
        {
            var items = new Dictionary<string, int>();
            if (!HasLegacySave())
            {
                return items;
            }
            foreach (string line in File.ReadAllLines(LegacySavePath))
            {
                string[] parts = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2 && int.TryParse(parts[1], out int count))
                {
                    items[parts[0]] = items.TryGetValue(parts[0], out int had) ? had + count : count;
                }
            }
            File.Delete(LegacySavePath);
            return items;
        }
    }
}
