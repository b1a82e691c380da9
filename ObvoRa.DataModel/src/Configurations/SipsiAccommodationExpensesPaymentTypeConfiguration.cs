/*
 * Reads a payment-type enum setting that defaults to DirectPayment; the enum type comes from the
 * declaration export class imported with using static, and the text is parsed by name.
 */
using ObvoRa.DataAccess;
using static ObvoRa.DataModel.DeclarationExport.SipsiDeclaration;

namespace ObvoRa.DataModel.Configurations
{
    public class SipsiAccommodationExpensesPaymentTypeConfiguration : ConfigurationValueBase<SipsiPaymentType>
    {
        public SipsiAccommodationExpensesPaymentTypeConfiguration(IUnitOfWorkFactory unitOfWorkFactory) 
            : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("SipsiAccommodationExpensesPaymentTypeConfiguration");

        public override SipsiPaymentType DefaultValue => SipsiPaymentType.DirectPayment;

        protected override SipsiPaymentType ParseValue(string value)
        {
            // Matching ignores case, so "directpayment" works; numeric text maps to that enum
            // value, an unknown name throws ArgumentException, and null throws
            // ArgumentNullException.
            return (SipsiPaymentType)System.Enum.Parse(typeof(SipsiPaymentType), value, true);
        }
    }
}
