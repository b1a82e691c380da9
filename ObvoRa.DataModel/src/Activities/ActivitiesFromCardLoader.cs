/*
 * Loads a driver's activities straight from card activity rows for a time window. The public
 * method opens a unit of work with tracking switched off and builds a per-card query through
 * GetQueryForDriver. It then narrows that query to the window and hands it to
 * ConvertToBusinessObjects, which runs it and maps each row to a DriverActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using DriverActivity = ObvoRa.DataModel.Containers.DriverActivity.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
    /// <summary>
    /// Reads the raw card activity table rather than the merged one, so no vehicle data, relation
    /// marking or NoData filler is applied.
    /// </summary>
    public class ActivitiesFromCardLoader : IActivitiesFromCardLoader
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public ActivitiesFromCardLoader(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Returns activities overlapping the period, not only those inside it; an empty list when
        /// nothing matches.
        /// </summary>
        public List<DriverActivity> LoadCardActivitiesIntersectingPeriod(Driver driver, DateTime startTime,
            DateTime endTime)
        {
            // Both using blocks must stay open until ConvertToBusinessObjects has run the query
            // with ToList. Until that call the query is only deferred, and it would fail on a
            // disposed unit of work.
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                using (unitOfWork.SetNoTracking())
                {
                    // The comparisons are strict. For a window from 08:00 to 10:00, an activity
                    // from 07:30 to 08:30 is kept, but one ending exactly at 08:00 is dropped.
                    var query = GetQueryForDriver(driver, unitOfWork)
                        .Where(x => x.EndTime > startTime && x.StartTime < endTime);

                    return ConvertToBusinessObjects(query);
                }
            }
        }

        private List<DriverActivity> ConvertToBusinessObjects(IQueryable<DriverActivityEntity> entities)
        {
            // The first ToList runs the query with only the projected columns. The conversion to
            // business objects then happens in memory, keeping the start-then-end order from
            // GetQueryForDriver. DriverCardActivityPresent is false only for rows of type NoData.
            return entities
                .Select(entity => new DriverActivityLightDto
                {
                    DriverActivityEntityId = entity.DriverActivityEntityId,
                    StartTime = entity.StartTime,
                    EndTime = entity.EndTime,
                    Type = entity.Type,
                    Slot = entity.Slot,
                    Crew = entity.Crew,
                    FerryTrainCrossing = entity.FerryTrainCrossing,
                    ManualEntry = entity.ManualEntry,
                    DriverCardEntityId = entity.DriverCardEntityId,
                    CardNumber = entity.DriverCard.CardNumber,
                    VehicleIdentificationEntityId = entity.VehicleIdentificationEntityId,
                    AliasOfRegistrationNumber = entity.VehicleIdentification != null
                        ? entity.VehicleIdentification.AliasOfRegistrationNumber
                        : string.Empty,
                    RegistrationNumber = entity.VehicleIdentification != null
                        ? entity.VehicleIdentification.RegistrationNumber
                        : string.Empty,
                    NotNormalizedRegistrationNumber = entity.VehicleIdentification != null
                        ? entity.VehicleIdentification.NotNormalizedRegistrationNumber
                        : string.Empty,
                    DriverCardActivityPresent = entity.Type != (int)DriverActivity.ActivityTypes.NoData
                })
                .ToList()
                .Select(x => x.ConvertToBusinessObject())
                .Cast<DriverActivity>()
                .ToList();
        }

        private IQueryable<DriverActivityEntity> GetQueryForDriver(Driver driver, IUnitOfWork unitOfWork)
        {
            // A driver with no cards gives an empty id list and so an empty result.
            var cardIds = driver.DriverCards.Select(x => x.DriverCardId).ToList();
            // The VehicleIdentification include feeds the registration fields of the projection.
            // When no vehicle is linked, the null checks there give empty strings instead.
            return unitOfWork.DriverActivities
                .IncludeRelation(activity => activity.VehicleIdentification)
                .IncludeRelation(activity => activity.DriverCard)
                .GetAll()
                .Where(x => cardIds.Contains(x.DriverCardEntityId))
                .OrderBy(x => x.StartTime)
                .ThenBy(x => x.EndTime);
        }
    }
}
