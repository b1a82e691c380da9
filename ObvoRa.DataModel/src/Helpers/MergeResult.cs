/*
 * Holds the outcome of a merge: the full ordered set, the items added, and the existing items that
 * changed.
 */
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Helpers
{
    public class MergeResult<T>
    {
        public List<T> MergedElements { get; set; }
        public List<T> NewAddElements { get; set; }
        public List<T> ChangedElements { get; set; }

        /// <summary>
        /// True if either the added or the changed list has any item; null lists count as empty,
        /// and MergedElements is not checked, so a default instance returns false.
        /// </summary>
        public bool IsObjectChangedAfterMerge
        {
            get
            {
                bool result = false;

                if (NewAddElements != null)
                    result |= NewAddElements.Any();

                if (ChangedElements != null)
                    result |= ChangedElements.Any();

                return result;
            }
        }
    }
}
