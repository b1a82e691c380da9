/*
 * Stores a list of integer ids as comma-separated text. ParseValue splits the text and keeps the
 * parts that are whole numbers; ConvertValueToString joins the list back with commas.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    /// <summary>
    /// konwersja wartosci(id raportu,ktory powinien sie znalezc na liscie) na string
    /// przyklad "14,2,8,5"
    /// </summary>
    public class SelectedReportsConfiguration : ConfigurationValueBase<List<int>>
    {
        public SelectedReportsConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("SelectedReportsConfiguration"); }
        }

        public override List<int> DefaultValue
        {
            // Returns a new empty list on every read, so callers can add to it without changing
            // later defaults.
            get { return new List<int>(); }
        }

        protected override List<int> ParseValue(string value)
        {
            var returnList = new List<int>();
            // Null, empty or blank text gives an empty list instead of throwing.
            if (string.IsNullOrWhiteSpace(value))
            {
                return returnList;
            }
            foreach (var idStr in value.Split(','))
            {
                int id;
                // Parts that are not integers are dropped silently, so "14,x,8" gives [14, 8]. "
                // 2" still parses because surrounding spaces are allowed. Order and duplicates are
                // kept.
                if (int.TryParse(idStr, out id))
                {
                    returnList.Add(id);
                }
            }

            return returnList;
        }

        protected override string ConvertValueToString(List<int> value)
        {
            // [14, 2, 8] becomes "14,2,8", and an empty list becomes "", which parses back to an
            // empty list.
            return string.Join(",", value);
        }
    }
}
