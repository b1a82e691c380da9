/*
 * Dictionary of data items whose GetDataContainerSize adds up the DataStructureSize of every
 * stored value; it returns 0 when empty, and 7 for values of sizes 1, 2 and 4.
 */
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary
{
    public class ElementaryDataContainer<TKey, TValue> : Dictionary<TKey, TValue> where TValue : IElementaryData
    {
        public int GetDataContainerSize()
        {
            int containerSize = 0;
            foreach (var data in this)
            {
                containerSize += data.Value.DataStructureSize;
            }
            return containerSize;
        }
    }
}
