/*
 * Keeps a per-driver cache of day records, loaded lazily from DriverDaysStorage and handed out as
 * clones, and writes edits back through the same storage. Each update method first reloads the
 * cache and looks up days in a clone. For notes and types it creates a day holding only the date
 * when none is stored. It then changes one field and saves only the touched days in a committed
 * unit of work. The cache is not reloaded after a save, so readers see the change only after the
 * next RefreshModel, which raises DaysChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Extensions;

namespace ObvoRa.DataModel.Models.Drivers
{
    public class DriverDaysModel : IDriverDaysModel, IIdentifiable<DriverDaysModel, Driver>
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        /// <summary>
        /// Null until Days is first read; RefreshModel treats null as not yet loaded and does
        /// nothing.
        /// </summary>
        private List<DriverDay> _days;

        public DriverDaysModel(IUnitOfWorkFactory unitOfWorkFactory, Driver driver)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            Driver = driver;
        }

        public event EventHandler DaysChanged;

        /// <summary>
        /// Vraci kopii seznamu dnu ridice, aby zmeny v ni neovlivnily data modelu.
        /// </summary>
        public IList<DriverDay> Days
        {
            get
            {
                if (_days == null)
                {
                    // The empty list must be set before RefreshModel, which returns early while
                    // _days is null; if the read yields null the cache stays empty.
                    _days = new List<DriverDay>();
                    RefreshModel();
                }
                return _days.Clone();
            }
        }

        public void SaveDaysChange(IList<DriverDay> days)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new DriverDaysStorage(unitOfWork, Driver);
                // Commit needs the unit of work cast to IManagedUnitOfWork; a factory result that
                // does not implement it throws InvalidCastException after SaveDriverDays has
                // already run.
                storage.SaveDriverDays(days);
                ((IManagedUnitOfWork)unitOfWork).Commit();
            }
        }

        public void UpdateDayNote(DateTime dayDate, string note)
        {
            // On a model never read before, this refresh is a no-op and the Days getter on the
            // next line performs the first load instead.
            RefreshModel(); //we need refresh cache
            // Dates are matched with ==, so a dayDate carrying a time part other than the stored
            // one finds nothing and a new day is saved.
            var day =
                Days.FirstOrDefault(x => x.DayLocalDate == dayDate);
            if (day == null)
            {
                day = new DriverDay {DayLocalDate = dayDate};
            }
            day.Notes = note;
            SaveDaysChange(new List<DriverDay> {day});
        }

        public void RefreshModel()
        {
            if (_days == null)
                return;

            var days = ReadDriverDays();

            if (days == null)
            {
                // A null read empties the cache without raising DaysChanged.
                _days.Clear();
                return;
            }

            _days = days;
            OnDaysChanged();
        }

        /// <summary>
        /// Aktualizuje modifikované dny.
        /// </summary>
        /// <param name="modifiedDays">The modified days.</param>
        public void UpdateModifiedDaysType(IList<DriverDay> modifiedDays)
        {
            var modifiedList = new List<DriverDay>();
            RefreshModel(); //we need refresh cache
            // ToDictionary throws if two stored days share a DayLocalDate.
            var tmpModifiedDays = Days.ToDictionary(x => x.DayLocalDate);
            foreach (var modifiedDay in modifiedDays)
            {
                if (!tmpModifiedDays.ContainsKey(modifiedDay.DayLocalDate))
                {
                    tmpModifiedDays[modifiedDay.DayLocalDate] = new DriverDay() { DayLocalDate = modifiedDay.DayLocalDate };
                }
                // Only DayType is taken from each input: an input for the 5th that also carries
                // new notes changes just the stored day's type, and the stored notes are saved
                // unchanged.
                tmpModifiedDays[modifiedDay.DayLocalDate].DayType = modifiedDay.DayType;
                // A date repeated in modifiedDays adds the same object twice, holding the last
                // DayType given.
                modifiedList.Add(tmpModifiedDays[modifiedDay.DayLocalDate]);
                
            }
            SaveDaysChange(modifiedList);
        }

        public void ClearModifiedFreeDaysType(IList<DriverDay> modifiedDays)
        {
            var modifiedList = new List<DriverDay>();
            RefreshModel(); //we need refresh cache
            // Only days whose stored type counts as free are reset to None; input dates that are
            // missing or hold another type are skipped, so the saved list can be empty.
            var tmpModifiedDays = Days.Where(x => x.DayType.IsFreeDayType()).ToDictionary(x => x.DayLocalDate);
            foreach (var modifiedDay in modifiedDays)
            {
                if (tmpModifiedDays.ContainsKey(modifiedDay.DayLocalDate))
                {
                    tmpModifiedDays[modifiedDay.DayLocalDate].DayType = DriverDayType.None;
                    modifiedList.Add(tmpModifiedDays[modifiedDay.DayLocalDate]);
                }
            }
            SaveDaysChange(modifiedList);
        }

        private void OnDaysChanged()
        {
            DaysChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        ///    Driver related to the days.
        /// </summary>
        public Driver Driver { get; private set; }

        /// <summary>
        ///    Determines whether the specified <see cref="DriverDaysModel"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The other <see cref="DriverDaysModel"/>.</param>
        public bool EqualsId(DriverDaysModel other)
        {
            return other.GetId().EqualsId(GetId());
        }

        /// <summary>
        ///    Gets an identifier.
        /// </summary>
        public Driver GetId()
        {
            return Driver;
        }

        private List<DriverDay> ReadDriverDays()
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new DriverDaysStorage(unitOfWork, Driver);
                return storage.GetDriverDays();
            }
        }
    }
}
