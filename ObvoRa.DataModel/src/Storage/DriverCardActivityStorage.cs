/*
 * Loads the card activities of one driver that overlap a date range, without change tracking. It
 * collects the numbers of the driver's cards and then matches activities through their DriverCard
 * relation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Storage
{
    public class DriverCardActivityStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public DriverCardActivityStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public List<DriverCardActivity> LoadDriverCardActivities(Driver driver, DateTime startDate, DateTime endDate)
        {
            var cardNumbers = driver.DriverCards.Select(i => i.CardNumber.Value).ToList();

            using (_unitOfWork.SetNoTracking())
            {
                // The overlap test is strict, so an activity from 08:00 to 10:00 is left out of a
                // range that starts at 10:00. If the driver has no cards, no activity matches.
                return _unitOfWork.DriverCardActivities
                    .IncludeRelation(i => i.DriverCard)
                    .GetAll()
                    .Where(cardActivity => cardActivity.EndTime > startDate && cardActivity.StartTime < endDate)
                    .Where(cardActivity => cardNumbers.Contains(cardActivity.DriverCard.CardNumber))
                    .ToList()
                    .ConvertToBusinessObject();
            }
        }
    }
}
