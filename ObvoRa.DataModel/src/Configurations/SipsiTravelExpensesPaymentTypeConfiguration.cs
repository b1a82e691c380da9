/*
 * Reads a payment-type enum setting that defaults to DirectPayment, turning the configuration text
 * into an enum member with a case-insensitive Enum.Parse.
 */
using ObvoRa.DataAccess;
using static ObvoRa.DataModel.DeclarationExport.SipsiDeclaration;

namespace ObvoRa.DataModel.Configurations
{
    public class SipsiTravelExpensesPaymentTypeConfiguration : ConfigurationValueBase<SipsiPaymentType>
    {
        public SipsiTravelExpensesPaymentTypeConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("SipsiTravelExpensesPaymentTypeConfiguration");

        public override SipsiPaymentType DefaultValue => SipsiPaymentType.DirectPayment;

        protected override SipsiPaymentType ParseValue(string value)
        {
            // "directPayment" matches regardless of case; an unrecognised name throws
            // ArgumentException and null throws ArgumentNullException, with no fallback to
            // DefaultValue.
            return (SipsiPaymentType)System.Enum.Parse(typeof(SipsiPaymentType), value, true);
        }
    }
}
