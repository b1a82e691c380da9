/*
 * Reads an integer setting through the unit-of-work-based configuration base, with 10 as the
 * default and the text converted by int.Parse.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class
        DriversCountForDocumentGenerationConfiguration : ConfigurationValueBase<int>
    {
        public DriversCountForDocumentGenerationConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("DriversCountForDocumentGenerationConfiguration");

        public override int DefaultValue => 10;

        protected override int ParseValue(string value)
        {
            // int.Parse throws FormatException for text such as "ten" or "1.5", and
            // OverflowException beyond the Int32 range.
            return int.Parse(value);
        }
    }
    
}
