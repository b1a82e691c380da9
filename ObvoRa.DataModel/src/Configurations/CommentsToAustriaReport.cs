/*
 * Holds a free-text string setting in the main configuration table, with an empty default and no
 * parsing.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public class CommentsToAustriaReport : ConfigurationValueBase<string>
    {
        public CommentsToAustriaReport(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            // The default is empty, so assigning null or an empty string stores an empty string.
            // The value is then cached as string.Empty, never null.
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get
            {
                return new ConfigurationName("CommentsToAustriaReport");
            }
        }

        public override string DefaultValue
        {
            get
            {
                return string.Empty;
            }
        }

        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
