/*
 * Reads a payment-type enum setting that defaults to DirectPayment, parsing the configuration text
 * as an enum member name with Enum.Parse.
 */
using ObvoRa.DataAccess;
using static ObvoRa.DataModel.DeclarationExport.SipsiDeclaration;

namespace ObvoRa.DataModel.Configurations
{
    public class SipsiFoodExpensesPaymentTypeConfiguration : ConfigurationValueBase<SipsiPaymentType>
    {
        public SipsiFoodExpensesPaymentTypeConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("SipsiFoodExpensesPaymentTypeConfiguration");

        public override SipsiPaymentType DefaultValue => SipsiPaymentType.DirectPayment;

        protected override SipsiPaymentType ParseValue(string value)
        {
            // Case is ignored, so "DIRECTPAYMENT" matches; numeric text is cast to that enum
            // value, and an unknown name throws ArgumentException instead of falling back to the
            // default.
            return (SipsiPaymentType)System.Enum.Parse(typeof(SipsiPaymentType), value, true);
        }
    }
}
