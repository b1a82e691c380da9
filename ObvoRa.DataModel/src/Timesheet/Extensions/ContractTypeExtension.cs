/*
 * Groups the civil-law agreement and self-employment contract types under one check that is true
 * for those two values only.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Extensions
{
    public static class ContractTypeExtension
    {
        public static bool IsCivilLawAgreementOrSelfEmployment(this DriverContractEntity.ContractType type)
        {
            return type == DriverContractEntity.ContractType.CivilLawAgreement ||
                    type == DriverContractEntity.ContractType.SelfEmployment;
        }
    }
}
