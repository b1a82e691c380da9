/*
 * Loads, saves and deletes monthly timesheet schedule templates through the unit of work,
 * converting between stored entities and models. Reads run with change tracking switched off and
 * eagerly load the schedule days, plus the drivers when the full month list is loaded. Saving
 * keeps each driver on at most one template per month: before a template is inserted or updated,
 * its drivers are removed from the other templates of that month, and that change is committed
 * first. An update then copies day values by position onto the tracked entity and reconciles its
 * driver links before the final save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Schedule;

namespace ObvoRa.DataModel.Storage
{
    public class TimesheetScheduleTemplateStorage
    {
        #region Properties

        private readonly IUnitOfWork _unitOfWork;

        #endregion

        public TimesheetScheduleTemplateStorage(IUnitOfWork unitOfWork)
        {
            this._unitOfWork = unitOfWork;
        }

        #region Public Method

        public List<TimesheetScheduleTemplateModel> LoadAllTemplatesForMonth(DateTime month)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // The month filter runs before the first ToList, so sorting by name happens in
                // memory on the loaded list.
                List<TimesheetScheduleTemplateEntity> entityList = this._unitOfWork.TimesheetScheduleTemplates
                    .IncludeRelation(x => x.ScheduleDays)
                    .IncludeRelation(x => x.Drivers)
                    .GetAll().Where(x => x.Month == month)
                    .ToList()
                    .OrderBy(x => x.Name)
                    .ToList();

                List<TimesheetScheduleTemplateModel> modelList =
                    entityList.ConvertAll(x => (x)
                        .ConvertToModel());

                return modelList;

            }
        }

        public TimesheetScheduleTemplateModel LoadDriverTemplateForMonth(DateTime month, Driver driver)
        {
            // DriverId is nullable, and reading Value throws if the driver has no id.
            int driverId = driver.DriverId.Value;
            using (_unitOfWork.SetNoTracking())
            {
                // Returns null when no template of that month lists the driver. Drivers are not
                // eagerly included here, so only the schedule days are loaded with the result.
                return this._unitOfWork.TimesheetScheduleTemplates
                    .IncludeRelation(x => x.ScheduleDays)
                    .GetAll().FirstOrDefault(x => x.Month == month && x.Drivers.Any(y => y.DriverEntityId == driverId))?
                    .ConvertToModel();
            }
        }

        public void AddOrUpdate(TimesheetScheduleTemplateModel model)
        {
            // An id of 0 marks a template that has not been stored yet.
            if (model.TimesheetScheduleTemplateId == 0)
            {
                this.Add(model);
                return;
            }


            TimesheetScheduleTemplateEntity entityInDb = this._unitOfWork.TimesheetScheduleTemplates
                .IncludeRelation(x => x.ScheduleDays)
                .IncludeRelation(x => x.Drivers)
                .FindWithTracking(x => x.TimesheetScheduleTemplateEntityId == model.TimesheetScheduleTemplateId)
                .FirstOrDefault();

            // An id that matches no stored row is inserted as a new template instead of being
            // updated.
            if (entityInDb == null)
            {
                this.Add(model);
                return;
            }

            TimesheetScheduleTemplateEntity entity = model.ConvertToEntity();
            // This commits its own save, so the drivers leave other templates of the month before
            // this template's changes are written.
            this.DetachDriverFromOtherTemplates(entity.Drivers, entity.TimesheetScheduleTemplateEntityId,
                entity.Month);

            // Days are matched by index, so both lists must be in the same order, and the stored
            // list needs at least as many days as the model. For example, 31 model days against 30
            // stored days would throw on index 30.
            for (int i = 0; i < entity.ScheduleDays.Count; i++)
            {
                entityInDb.ScheduleDays[i].DayType = entity.ScheduleDays[i].DayType;
                entityInDb.ScheduleDays[i].DayStartTime = entity.ScheduleDays[i].DayStartTime;
                entityInDb.ScheduleDays[i].DayScheduleTime = entity.ScheduleDays[i].DayScheduleTime;
                entityInDb.ScheduleDays[i].IsTypeModified = entity.ScheduleDays[i].IsTypeModified;
                entityInDb.ScheduleDays[i].ModificationDate = entity.ScheduleDays[i].ModificationDate;

            }

            // Iterates over a snapshot because the loop removes items from the collection it would
            // otherwise be enumerating.
            foreach (var assignedDriver in entityInDb.Drivers.ToList())
            {
                if (entity.Drivers.All(x => x.DriverEntityId != assignedDriver.DriverEntityId))
                {
                    entityInDb.Drivers.Remove(assignedDriver);
                }
            }

            // Each newly assigned driver is linked through its tracked database entity rather than
            // the converted object. A driver id with no matching row is skipped without error.
            foreach (var newAssignedDriver in entity.Drivers.ToList())
            {
                if (entityInDb.Drivers.All(x => x.DriverEntityId != newAssignedDriver.DriverEntityId))
                {
                    DriverEntity driverEntityFromDb = this._unitOfWork.Drivers
                        .FindWithTracking(x => x.DriverEntityId == newAssignedDriver.DriverEntityId)
                        .FirstOrDefault();

                    if (driverEntityFromDb != null)
                    {
                        entityInDb.Drivers.Add(driverEntityFromDb);
                    }
                }
            }



            this._unitOfWork.TimesheetScheduleTemplates.UpdateOriginalEntity(entityInDb, entity);
            this._unitOfWork.TimesheetScheduleTemplates.Update(entityInDb);
            this._unitOfWork.SaveChanges();
        }

        public void DetachDriverFromTemplates(Driver driver)
        {
            // Throws if the driver has no id.
            int driverId = driver.DriverId.Value;
            // Every tracked template that lists the driver loses that link, and all of these
            // removals are committed by one SaveChanges.
            foreach (var entity in this._unitOfWork.TimesheetScheduleTemplates.IncludeRelation(x => x.Drivers)
                .FindWithTracking(x => x.Drivers.Any(y => y.DriverEntityId == driverId)))
            {
                foreach (var driverToRemove in entity.Drivers.Where(x => x.DriverEntityId == driverId).ToList())
                {
                    entity.Drivers.Remove(driverToRemove);
                }

                this._unitOfWork.TimesheetScheduleTemplates.Update(entity);
            }

            this._unitOfWork.SaveChanges();
        }

        #endregion

        #region Private Method

        /// <summary>
        /// The template with currentTemplateId is excluded, so its own driver links are left for
        /// the caller to reconcile.
        /// </summary>
        private void DetachDriverFromOtherTemplates(List<DriverEntity> drivers, long currentTemplateId,
            DateTime templateMonth)
        {
            IEnumerable<TimesheetScheduleTemplateEntity> entityList = this._unitOfWork.TimesheetScheduleTemplates
                .IncludeRelation(x => x.ScheduleDays)
                .IncludeRelation(x => x.Drivers)
                .FindWithTracking(x =>
                    x.TimesheetScheduleTemplateEntityId != currentTemplateId && x.Month == templateMonth);

            // A set gives constant-time lookups, and duplicate driver ids collapse into one entry.
            HashSet<int> driverIds = new HashSet<int>(drivers.Select(x => x.DriverEntityId));

            foreach (var entity in entityList)
            {
                foreach (var driverToRemove in entity.Drivers.Where(x => driverIds.Contains(x.DriverEntityId))
                    .ToList())
                {
                    entity.Drivers.Remove(driverToRemove);
                }

                this._unitOfWork.TimesheetScheduleTemplates.Update(entity);
            }

            // Saves immediately, so the detach is committed independently of the caller's later
            // save.
            this._unitOfWork.SaveChanges();
        }

        private void Add(TimesheetScheduleTemplateModel model)
        {
            TimesheetScheduleTemplateEntity entity = model.ConvertToEntity();
            this.DetachDriverFromOtherTemplates(entity.Drivers, entity.TimesheetScheduleTemplateEntityId,
                entity.Month);
            // The converted driver objects are replaced with tracked rows loaded by id, so the
            // insert links existing drivers. Ids with no row are dropped.
            List<int> assignedDriversIds = entity.Drivers.Select(x => x.DriverEntityId).ToList();
            entity.Drivers = this._unitOfWork.Drivers
                .FindWithTracking(x => assignedDriversIds.Contains(x.DriverEntityId))
                .ToList();
            this._unitOfWork.TimesheetScheduleTemplates.Add(entity);
            this._unitOfWork.SaveChanges();
        }

        /// <summary>
        /// An unknown id does nothing. Otherwise the day rows are deleted and both collections are
        /// cleared and saved before the template row itself is removed in a second save.
        /// </summary>
        public void Delete(TimesheetScheduleTemplateModel model)
        {
            TimesheetScheduleTemplateEntity entityToDelete =
                this._unitOfWork.TimesheetScheduleTemplates.IncludeRelation(x => x.ScheduleDays)
                    .IncludeRelation(x => x.Drivers)
                    .FindWithTracking(x => x.TimesheetScheduleTemplateEntityId ==
                                           model.TimesheetScheduleTemplateId)
                    .FirstOrDefault();

            if (entityToDelete == null)
            {
                return;
            }
            this._unitOfWork.DaysTemplateSchedule.Delete(entityToDelete.ScheduleDays);
            entityToDelete.Drivers.Clear();
            entityToDelete.ScheduleDays.Clear();
            this._unitOfWork.TimesheetScheduleTemplates.Update(entityToDelete);
            _unitOfWork.SaveChanges();
            this._unitOfWork.TimesheetScheduleTemplates.Delete(entityToDelete);


            this._unitOfWork.SaveChanges();
        }

        #endregion

    }
}
