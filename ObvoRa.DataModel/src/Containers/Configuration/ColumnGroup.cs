/*
 * Named group of Column objects with a description and an active flag; its column list starts
 * empty, and callers can add to it but cannot replace it.
 */
using System.Collections.Generic;

namespace ObvoRa.DataModel.Containers.Configuration
{
    public class ColumnGroup
    {
        public IList<Column> DefinedColumns { get; private set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsActive { get; set; }

        public ColumnGroup()
        {
            DefinedColumns = new List<Column>();
        }
    }
}
