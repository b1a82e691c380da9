/*
 * Keeps one default rate per timesheet additional bonus type: saving replaces the stored rows of
 * each bonus type it receives, and lookup reads the first stored row of the requested type.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Storage
{
    public class TimesheetAdditionalBonusDefaultRatesStorage
    {
        private readonly IUnitOfWork _unitOfWork;
        public TimesheetAdditionalBonusDefaultRatesStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;

        }

        public void SaveDefaultRates(List<TimesheetAdditionalBonus> rates)
        {

            // Deleting every incoming type first turns the save into a replacement, e.g. saving
            // types A and B removes the old A and B rows and leaves C untouched.
            var typesToModified = rates.Select(x=>x.BonusType).ToList();

            _unitOfWork.TimesheetAdditionalBonusDefaultRates
                .DeleteByExpression(x=>typesToModified.Contains(x.RateType));

            _unitOfWork.TimesheetAdditionalBonusDefaultRates.Add(
                rates.Select(x => new TimesheetAdditionalBonusDefaultRatesEntity { DefaultValue = x.BonusRate, RateType = x.BonusType })
                .ToList());

        }
        public decimal GetDefaultRateValue(TimesheetAdditionalBonusType rateType)
        {
            var rate = _unitOfWork.TimesheetAdditionalBonusDefaultRates.GetAll()
                .FirstOrDefault(x => x.RateType == rateType);

            // With no stored row for the type, the rate falls back to zero.
            if (rate == null)
            {
                return 0.0m;
            }
            return rate.DefaultValue;
        }
    }
}
