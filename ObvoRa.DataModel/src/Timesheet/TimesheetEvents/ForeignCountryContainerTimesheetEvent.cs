/*
 * Groups one foreign-country work-time event per country and acts as a parent timesheet event with
 * no values of its own. GetOrCreateItemForCountry finds or creates items by country Id and keeps a
 * list and a dictionary in step. ConfirmEvent confirms every item and snapshots the dictionary.
 * SetDefaultValue empties the current set but resets the snapshotted items, which
 * GetOrCreateItemForCountry then restores per country on demand. GetAllRelatedEvents flattens the
 * items and their children for a fixed set of countries.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class ForeignCountryContainerTimesheetEvent : ITimesheetEventContainer, ITimesheetEvent
    {
        /// <summary>
        /// Current items in creation order. Items and ForeignCountryWorkTimeItems hand out this
        /// same list, so additions made through them bypass the by-country dictionary.
        /// </summary>
        private readonly List<ForeignCountryWorkTimeTimesheetEvent> _items;

        /// <summary>
        /// Current items keyed by country Id, kept in step with _items by every method here that
        /// adds or clears.
        /// </summary>
        private readonly Dictionary<int, ForeignCountryWorkTimeTimesheetEvent> _itemsByCountry;

        /// <summary>
        /// A copy of the by-country map taken at the last ConfirmEvent; it is null before any
        /// confirmation and after ClearEvent. The copy holds the same event objects, not clones.
        /// </summary>
        private Dictionary<int, ForeignCountryWorkTimeTimesheetEvent> _confirmedItemsByCountry;

        public ForeignCountryContainerTimesheetEvent()
        {
            _items = new List<ForeignCountryWorkTimeTimesheetEvent>();
            _itemsByCountry = new Dictionary<int, ForeignCountryWorkTimeTimesheetEvent>();
        }
               
        public IEnumerable<ITimesheetEvent> Items
        {
            get
            {
                return _items;
            }
        }

        public List<ForeignCountryWorkTimeTimesheetEvent> ForeignCountryWorkTimeItems
        {
            get
            {
                return _items;
            }
        }

        public List<ForeignCountryWorkTimeTimesheetEvent> ForeignCountryConfirmedItems
        {
            get
            {
                if (_confirmedItemsByCountry == null)
                {
                    // Returns a fresh list on every read, and an empty one when nothing has been
                    // confirmed.
                    return new List<ForeignCountryWorkTimeTimesheetEvent>();
                }

                return _confirmedItemsByCountry.Values.ToList();
            }
        }

        public Country Country
        {
            get
            {
                // Returns null because the container is bound to no single country; each item
                // carries its own.
                return null;
            }
        }

        /// <summary>
        /// Looks in the current items first, then in the confirmed snapshot, and only then creates
        /// a new event. A confirmed item comes back as the same instance: after SetDefaultValue
        /// empties the current set, asking again for country Id 5 returns the confirmed event for 5
        /// and re-adds it to the current set. The country must be non-null, since its Id is read.
        /// </summary>
        public ForeignCountryWorkTimeTimesheetEvent GetOrCreateItemForCountry(Country country)
        {
            if (_itemsByCountry.ContainsKey(country.Id))
            {
                return _itemsByCountry[country.Id];
            }
            else if (_confirmedItemsByCountry != null && _confirmedItemsByCountry.ContainsKey(country.Id))
            {
                var confirmedItem = _confirmedItemsByCountry[country.Id];
                _itemsByCountry[country.Id] = confirmedItem;
                _items.Add(confirmedItem);
                return confirmedItem;
            }

            // InitChildren runs only for newly created events; restored confirmed items are
            // returned as they are.
            var timesheetEvent = new ForeignCountryWorkTimeTimesheetEvent(country);
            timesheetEvent.InitChildren();
            _itemsByCountry[country.Id] = timesheetEvent;
            _items.Add(timesheetEvent);

            return timesheetEvent;
        }

        /// <summary>
        /// Looks only at the current set. Unlike GetOrCreateItemForCountry, it neither restores a
        /// confirmed item nor creates one, and it returns null when the country is absent.
        /// </summary>
        public ForeignCountryWorkTimeTimesheetEvent GetItemForCountry(Country country)
        {
            if (_itemsByCountry.ContainsKey(country.Id))
            {
                return _itemsByCountry[country.Id];
            }            

            return null;
        }

        public bool ExistsItemForCountry(Country country)
        {
            return _itemsByCountry.ContainsKey(country.Id);
        }

        /// <summary>
        /// The container stores no per-day data of its own: no cell data, an empty name and
        /// formatted text, and every day reported empty. IsParentEvent and HasValues still both
        /// return true.
        /// </summary>
        public ITimesheetCellBaseData GetCellBaseData(DateTime day)
        {
            return null;
        }
        
        public string EventName
        {
            get
            {
                return string.Empty;
            }
        }

        public void ConfirmEvent()
        {
            // Each item is confirmed first and the map is copied afterwards. Items added later
            // stay out of the snapshot until the next ConfirmEvent.
            _items.ForEach(x => x.ConfirmEvent());
            _confirmedItemsByCountry = new Dictionary<int, ForeignCountryWorkTimeTimesheetEvent>(_itemsByCountry);
        }

        public void ClearCurrentValues()
        {
            _items.ForEach(x => x.ClearCurrentValues());
        }

        public void ClearEvent()
        {
            // Drops the current items and the snapshot, so the next GetOrCreateItemForCountry
            // builds new events.
            _items.Clear();
            _itemsByCountry.Clear();
            _confirmedItemsByCountry = null;
        }

        /// <summary>
        /// Empties the current set but keeps the snapshot, and applies the day settings to each
        /// confirmed item. Those items reappear in _items only when GetOrCreateItemForCountry asks
        /// for their country. If nothing has been confirmed yet, dayData is ignored.
        /// </summary>
        public void SetDefaultValue(TimesheetDaySettings dayData)
        {
            _items.Clear();
            _itemsByCountry.Clear();

            if (_confirmedItemsByCountry == null)
            {
                return;
            }

            foreach (var foreignCountryWorkTimeTimesheetEvent in _confirmedItemsByCountry.Values) 
            {
                foreignCountryWorkTimeTimesheetEvent.SetDefaultValue(dayData);
            }
        }

        public string GetFormattedValue(DateTime dayDate)
        {
            return string.Empty;
        }

        public bool IsEmptyValueForDay(DateTime dayDate)
        {
            return true;
        }

        public bool IsParentEvent
        {
            get
            {
                return true;
            }
        }

        public bool HasValues
        {
            get
            {
                return true;
            }
        }

        public virtual ITimesheetEventContainer Container
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Walks the current items in creation order and skips countries that fail
        /// IsCountryWithMinimalAmount. Each passing item adds itself and two children. France,
        /// decided by the availability child's country, adds three more. Items for Germany then
        /// France give 3 + 6 = 9 events.
        /// </summary>
        public List<ITimesheetEvent> GetAllRelatedEvents()
        {
            List<ITimesheetEvent> result = new List<ITimesheetEvent>();

            foreach (var x in this._items)
            {
                if (IsCountryWithMinimalAmount(x.Country))
                {
                    result.Add(x); //Czas zagraniczny (event parent - agregujący wartości dla wszystkich szczegółowych)
                    result.Add(x.DrivingChildEvent); //Prowadzenie samochodu
                    result.Add(x.WorkChildEvent); //Inne wykonywane czynności
                    if (x.AvailabilityChildEvent.Country.NationId == NationalityCodesConverter.FranceCountryCode)
                    {
                        result.Add(x.AvailabilityChildEvent); //Dyżur
                        result.Add(x.AmplitudeEvent); //Amplituda czasu pracy
                        result.Add(x.CalculatedWorkTimeEvent); //Dniówka i praca
                    }
                }
            }

            return result;
        }

        private bool IsCountryWithMinimalAmount(Country country)
        {
            // Casting to object makes the null test a reference comparison, ignoring any ==
            // overload on Country. The method returns true only for a non-null country whose
            // NationId equals one of the listed codes.
            if((object)country == null ||
                !(country.NationId == NationalityCodesConverter.FranceCountryCode
                || country.NationId == NationalityCodesConverter.GermanyCountryCode
                || country.NationId == NationalityCodesConverter.NorwayCountryCode
                || country.NationId == NationalityCodesConverter.AustriaCountryCode
                || country.NationId == NationalityCodesConverter.HollandCountryCode
                || country.NationId == NationalityCodesConverter.ItalyCountryCode
                || country.NationId == NationalityCodesConverter.BelgiumCountryCode
                || country.NationId == NationalityCodesConverter.FinlandCountryCode
                || country.NationId == NationalityCodesConverter.DenmarkCountryCode
                || country.NationId == NationalityCodesConverter.LuxembourgCountryCode
                || country.NationId == NationalityCodesConverter.CroatiaCountryCode
                || country.NationId == NationalityCodesConverter.CyprusCountryCode
                || country.NationId == NationalityCodesConverter.CzechRepublicCountryCode
                || country.NationId == NationalityCodesConverter.EstoniaCountryCode
                || country.NationId == NationalityCodesConverter.GreeceCountryCode
                || country.NationId == NationalityCodesConverter.HungaryCountryCode
                || country.NationId == NationalityCodesConverter.IrlandCountryCode
                || country.NationId == NationalityCodesConverter.LatviaCountryCode
                || country.NationId == NationalityCodesConverter.LithuaniaCountryCode
                || country.NationId == NationalityCodesConverter.MaltaCountryCode
                || country.NationId == NationalityCodesConverter.PortugalCountryCode
                || country.NationId == NationalityCodesConverter.RomaniaCountryCode
                || country.NationId == NationalityCodesConverter.SlovakiaCountryCode
                || country.NationId == NationalityCodesConverter.SloveniaCountryCode
                || country.NationId == NationalityCodesConverter.SpainCountryCode
                || country.NationId == NationalityCodesConverter.SwedenCountryCode
                || country.NationId == NationalityCodesConverter.SwitzerlandCountryCode
                || country.NationId == NationalityCodesConverter.UnitedKingdomCountryCode
                || country.NationId == NationalityCodesConverter.BulgariaCountryCode
                ))
            {
                return false;
            }

            return true;
        }
    }
}
