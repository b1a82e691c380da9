/*
 * Defines a driver additional rate for duty. It starts at USER_DEFINED and offers only
 * USER_DEFINED or YES.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverDuty50AdditionalRate : DriverAdditionalRateBase
    {
        public DriverDuty50AdditionalRate() :
            base(DriverAdditionalRateEntity.RatesOptions.USER_DEFINED)
        {
        }

        public override List<DriverAdditionalRateEntity.RatesOptions> AvailableOptions
        {
            get
            {
                // A new list is returned on each read, so changing it affects no other caller.
                return new List<DriverAdditionalRateEntity.RatesOptions>
                {
                    DriverAdditionalRateEntity.RatesOptions.USER_DEFINED,
                    DriverAdditionalRateEntity.RatesOptions.YES
                };
            }
        }
    }
}
