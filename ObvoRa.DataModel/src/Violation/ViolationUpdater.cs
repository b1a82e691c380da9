/*
 * Recalculates and persists a driver's violations and events, or only marks them out of date when
 * calculation is skipped. Update loads the driver entity first and optionally re-saves merged
 * activities. It then either sets the out-of-date flag, or runs the calculator, writes only the
 * differences between stored and new violations and events, and clears the flag. In both paths the
 * driver entity is passed back to the unit of work's Update at the end.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataAccess.Entities;
using System.Linq;
namespace ObvoRa.DataModel.Violation
{
    public class ViolationUpdater : IViolationUpdater
    {
        private readonly IViolationCalculator violationCalculator;
        private readonly IMergedActivitiesSaver _mergedActivitiesSaver;

        public ViolationUpdater(IViolationCalculator violationCalculator, IMergedActivitiesSaver mergedActivitiesSaver)
        {
            this.violationCalculator = violationCalculator;
            _mergedActivitiesSaver = mergedActivitiesSaver;
        }

        /// <summary>
        /// The skip path applies only when SkipViolationCalculation is set and onActivitiesChanged
        /// is true. A call with onActivitiesChanged false always recalculates, even for a skipped
        /// driver.
        /// </summary>
        public void Update(Driver driver, bool onActivitiesChanged, bool refreshActivities, IUnitOfWork unitOfWork)
        {

            DriverEntity driverSynchroObject = LoadSynchroObject(driver, unitOfWork);

            // Runs before the skip check, so merged activities are saved in both paths.
            if (refreshActivities)
            {
                _mergedActivitiesSaver.SaveMergedActivities(driver);

            }
            // The non-short-circuit & evaluates both flags, but gives the same result as && for
            // these booleans.
            if (driver.SkipViolationCalculation & onActivitiesChanged)
            {
                SetOutOfDatesViolationsFlag(driver, unitOfWork);
                SaveSynchroObject(driverSynchroObject, unitOfWork);
                return;
            }

            ViolationCalculation violationCalculation = violationCalculator.Calculate(driver);
            SaveCalculation(driver, violationCalculation, unitOfWork);

            SaveSynchroObject(driverSynchroObject, unitOfWork);
        }

        private void SaveCalculation(Driver driver, ViolationCalculation violationCalculation, IUnitOfWork unitOfWork)
        {
            SaveViolations(driver, violationCalculation.Violations, unitOfWork);
            SaveEvents(driver, violationCalculation.Events, unitOfWork);
            // The out-of-date flag is cleared only after both violations and events have been
            // written.
            ClearOutOfDatesViolationsFlag(driver, unitOfWork);            
        }

        private void ClearOutOfDatesViolationsFlag(Driver driver, IUnitOfWork unitOfWork)
        {
            ViolationsOutOfDatesStorage violationsOutOfDatesStorage = new ViolationsOutOfDatesStorage(unitOfWork);
            violationsOutOfDatesStorage.ClearOutOfDateViolations(driver);
        }

        private void SetOutOfDatesViolationsFlag(Driver driver, IUnitOfWork unitOfWork)
        {
            ViolationsOutOfDatesStorage violationsOutOfDatesStorage = new ViolationsOutOfDatesStorage(unitOfWork);
            violationsOutOfDatesStorage.InvalidateViolationsForDriver(driver);
        }

        private void SaveViolations(Driver driver, System.Collections.Generic.List<DriverViolation> violations, IUnitOfWork unitOfWork)
        {
            var violationStorage = new ViolationStorage(unitOfWork);

            var existingViolations = violationStorage.LoadAllViolations(driver);
            var existingViolationsDictionary = GetViolationsDictionary(existingViolations);
            // DriverViolation equality and hashing decide which stored and new violations count as
            // the same.
            var newViolationsDictionary = GetViolationsDictionary(violations);

            // Both comparisons count duplicates. With stored A, A, B and new A, C, the first pass
            // keeps C to save. The second pass keeps the second A and B to delete, leaving one A
            // untouched.
            var violationsToSave = FilteredViolations(existingViolationsDictionary, violations);
            var violationsToDelete = FilteredViolations(newViolationsDictionary, existingViolations);

            // When nothing differs, storage is not touched at all.
            if (violationsToSave.Count == 0 && violationsToDelete.Count == 0)
            {
                return;
            }
            // Deletions are applied before saves.
            violationStorage.DeleteRange(violationsToDelete);
            violationStorage.Save(violationsToSave);
        }

        private void SaveEvents(Driver driver, System.Collections.Generic.List<Extensions.DriverBaseEvent> events, IUnitOfWork unitOfWork)
        {
            var eventStorage = new EventStorage(unitOfWork);
            var existingEvents = eventStorage.LoadEvents(driver);
            // Events are compared as sets of their BaseEvent, so repeats collapse. A new event is
            // saved only if no stored event equals it, and a stored event is deleted only if no
            // new event equals it.
            var existingEventsSet = new System.Collections.Generic.HashSet<Containers.DriverActivity.Abstracts.BaseEvent>(existingEvents.Select(x => x.Event).ToList());
            var eventsSet = new System.Collections.Generic.HashSet<Containers.DriverActivity.Abstracts.BaseEvent>(events.Select(x => x.Event).ToList());

            var eventsToSave = events.Where(e => !existingEventsSet.Contains(e.Event)).ToList();
            var eventsToDelete = existingEvents.Where(e => !eventsSet.Contains(e.Event)).ToList();

            if (eventsToSave.Count == 0 && eventsToDelete.Count == 0)
            {
                return;
            }
            eventStorage.DeleteRange(eventsToDelete);
            eventStorage.Save(driver, eventsToSave);
        }

        private System.Collections.Generic.Dictionary<DriverViolation, int> GetViolationsDictionary(System.Collections.Generic.IList<DriverViolation> violations)
        {
            var result = new System.Collections.Generic.Dictionary<DriverViolation, int>();
            foreach(var violation in violations)
            {
                if (!result.ContainsKey(violation))
                {
                    result[violation] = 0;
                }
                result[violation]++;
            }
            return result;
        }

        /// <summary>
        /// Returns the list items not matched by a remaining count in the dictionary, decrementing
        /// one count per match. The dictionary is changed in place, so each one built by
        /// GetViolationsDictionary is used for a single call.
        /// </summary>
        private System.Collections.Generic.List<DriverViolation> FilteredViolations(System.Collections.Generic.Dictionary<DriverViolation, int> newViolationsDictionary, System.Collections.Generic.IList<DriverViolation> existingViolations)
        {
            var result = new System.Collections.Generic.List<DriverViolation>();
            foreach(var violation in existingViolations)
            {
                if(newViolationsDictionary.ContainsKey(violation) && newViolationsDictionary[violation] > 0)
                {
                    newViolationsDictionary[violation]--;
                    continue;
                }
                result.Add(violation);
            }
            return result;
        }

        /// <summary>
        /// Tries GetLocal first and queries with GetByExpression only when that returns null. The
        /// result may still be null, which SaveSynchroObject tolerates.
        /// </summary>
        private DriverEntity LoadSynchroObject(Driver driver, IUnitOfWork unitOfWork)
        {
            int driverId = driver.DriverId.Value;
            var driverSynchroObject = unitOfWork.Drivers.GetLocal(x => x.DriverEntityId == driverId);
            if (driverSynchroObject != null)
            {
                return driverSynchroObject;
            }
            return unitOfWork.Drivers.GetByExpression(x => x.DriverEntityId == driverId);
        }

        /// <summary>
        /// A null entity is skipped, so a driver with no stored entity still gets its violations
        /// processed.
        /// </summary>
        private void SaveSynchroObject(DriverEntity driver, IUnitOfWork unitOfWork)
        {
            if (driver == null)
            {
                return;
            }
            unitOfWork.Drivers.Update(driver);
        }
    }
}
