/*
 * Root of a column configuration: a list of column groups that starts empty, which callers can
 * fill but cannot replace.
 */
using System.Collections.Generic;

namespace ObvoRa.DataModel.Containers.Configuration
{
    public class ColumnConfiguration
    {
        public IList<ColumnGroup> DefinedColumnGroups { get; private set; }

        public ColumnConfiguration()
        {
            DefinedColumnGroups = new List<ColumnGroup>();
        }
    }
}
