/*
 * Integer setting whose default comes from a public constant of 24; stored text is converted with
 * int.Parse.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class MinimalWeekRestDurationConfiguration : ConfigurationValueBase<int>
    {
        /// <summary>
        /// Because this is a const, its value is copied into the code that uses it when that code
        /// is compiled. Changing it means rebuilding those callers.
        /// </summary>
        public const int MinimalWeekRestDurationDefault = 24;

        public MinimalWeekRestDurationConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("MinimalWeekRestDurationConfiguration"); }
        }

        public override int DefaultValue {
            get { return MinimalWeekRestDurationDefault; }
        }

        protected override int ParseValue(string value)
        {
            // Non-numeric stored text throws FormatException here instead of yielding 24.
            return int.Parse(value);
        }
    }
}
