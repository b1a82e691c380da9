/*
 * Defines a driver additional rate for driving hours. It starts at USER_DEFINED and offers
 * USER_DEFINED or either of the two more-than-80-percent options, with or without night work.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverDrivingHoursAdditionalRate : DriverAdditionalRateBase
    {
        /// <summary>
        /// Passes USER_DEFINED to the base as the starting option.
        /// </summary>
        public DriverDrivingHoursAdditionalRate() :
            base(DriverAdditionalRateEntity.RatesOptions.USER_DEFINED)
        {
        }

        public override List<DriverAdditionalRateEntity.RatesOptions> AvailableOptions
        {
            get
            {
                // A new list is built on every read, so a caller that changes the returned list
                // does not alter later reads.
                return new List<DriverAdditionalRateEntity.RatesOptions>
                {
                    DriverAdditionalRateEntity.RatesOptions.USER_DEFINED,
                    DriverAdditionalRateEntity.RatesOptions.MORE_THAN_80_PERCENT_WITH_NIGHT_WORK,
                    DriverAdditionalRateEntity.RatesOptions.MORE_THAN_80_PERCENT_WITHOUT_NIGHT_WORK
                };
            }
        }
    }
}
