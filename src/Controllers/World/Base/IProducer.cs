using System.Collections.Generic;
using Models.Items;

namespace Controllers.World.Base
{
    /// <summary>
    /// Something that gives items: its products with their amounts, times ProductSize.
    /// </summary>
    public interface IProducer
    {
        List<KeyValuePair<ItemBase, int>> Products { get; set; }

        int ProductSize { get; set; }

        ItemHolder Produce(KeyValuePair<ItemBase, int> item, int idx, int count);
    }
}
