/*
 * Maps trips between the TripEntity storage form and the Trip business object. ConvertToEntity
 * writes scalar fields and foreign-key ids while leaving navigation properties null;
 * ConvertToBusinessObject rebuilds a full trip with its items, invoices, loans, accommodations and
 * parts, with change notification suspended while it fills them; ConvertToListBusinessObject fills
 * only the fields a trip list needs and no child collections. The destination is carried either as
 * one country or as the many-countries flag.
 */
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Trips;
using ObvoRa.DataModel.Trips.TripParts;
using Trip = ObvoRa.DataModel.Trips.Trip;

namespace ObvoRa.DataModel.Extensions
{
    public static class TripExtension
    {
        /// <summary>
        /// Child collections, TmsTripId and the creation and modification dates are not copied;
        /// only the trip's own columns and foreign-key ids are written.
        /// </summary>
        public static TripEntity ConvertToEntity(this Trip trip)
        {
            // trip.Driver must be non-null, since its DriverId is read unconditionally and cast to
            // int; the Driver navigation stays null so only the key is set. The nullable
            // generation modes are stored as their int values, with null kept as null.
            var entity = new TripEntity {
                TripEntityId = trip.Id,
                DriverEntityId = (int) trip.Driver.DriverId,
                Driver = null,
                Number = trip.TripNumber,
                TripTarget = trip.TripTarget,
                ExchangeRateDate = trip.ExchangeRateDate,
                CalculationDate = trip.CalculationDate,
                SettlementMonth = trip.SettlementMonth,
                TripNumberPattern = trip.TripNumberPattern,
                AmountAllowance = trip.TripPartsSum,
                StartDate = trip.StartDate,
                FinishDate = trip.EndDate,
                HomeLength = trip.TimeLengthHome,
                AwayLength = trip.TimeLengthAway,
                AmountAccommodations = trip.PLNAccommodationsSum,
                AmountInvoices = trip.PLNInvoicesSum,
                AmountLoans = trip.PLNLoansSum,
                VehicleRegistrationNumberLabel = trip.VehicleRegistrationNumberLabel,
                IsAccommodationModifiedByUser = trip.IsAccommodationModifiedByUser,
                AlimonyDeduction = trip.AlimonyDeduction,
                IsTripSettled = trip.IsTripSettled,
                IsMultiCurrency = trip.IsMultiCurrency,
                IsDestinationCountryModifiedByUser = trip.IsDestinationCountryModifiedByUser,
                IsTemporaryTrip = trip.IsTemporaryTrip,
                HomlandPartGenerationMode = trip.HomlandPartGenerationMode == null ? (int?)null : (int)trip.HomlandPartGenerationMode,
                ForeignCountryPartGenerationMode = trip.ForeignCountryPartGenerationMode == null ? (int?)null : (int)trip.ForeignCountryPartGenerationMode,
        };

            // The many-countries marker applies when DestinationCountry is a
            // ManyDestinationCountries instance or the flag is set with no country; for example, a
            // trip with the flag true and a concrete country takes the else branch and stores only
            // that country's id. With neither a country nor the flag, both fields keep the values
            // the new entity was given.
            if (trip.DestinationCountry is ManyDestinationCountries || (trip.ManyDestinationCountries && trip.DestinationCountry == null)) {
                entity.ManyDestinationCountries = true;
                entity.DestinationCountryEntityId = null;
                entity.DestinationCountry = null;
            } else if (trip.DestinationCountry != null) {
                entity.DestinationCountryEntityId = trip.DestinationCountry.Id;
                entity.DestinationCountry = null;
            }

            return entity;
        }

        /// <summary>
        /// Builds the full trip; entity.TripItems, TripInvoices, TripLoans, TripAccommodations and
        /// TripParts must all be non-null, as each is enumerated or converted directly, while a
        /// null Driver simply yields a null trip driver.
        /// </summary>
        public static Trip ConvertToBusinessObject(this TripEntity entity)
        {
            // IsNotifying is assigned first in the initializer, so every assignment after it runs
            // with change notifications switched off until it is set back to true before
            // returning. Trip items arrive sorted through the list converter, by event date then
            // event type order. Modified and ModificationDate both come from entity.Modified.
            var trip = new Trip {
                IsNotifying = false,
                Id = entity.TripEntityId,
                Modified = entity.Modified,
                Driver = entity.Driver?.ConvertToBusinessObject(),
                TripTarget = entity.TripTarget,
                TripItems = new BindableCollection<TripItem>(entity.TripItems.ConvertToBusinessObject()),
                TripInvoices = new BindableCollection<TripInvoices>(
                    entity.TripInvoices.Select(
                        invoicesEntity => { return invoicesEntity.ConvertToBusinessObject(); }
                    ).ToList()),
                TripLoans = new BindableCollection<TripLoan>(
                    entity.TripLoans.Select(
                        loanEntity => { return loanEntity.ConvertToBusinessObject(); }
                    ).ToList()),
                TripAccommodations = new BindableCollection<TripAccommodation>(
                    entity.TripAccommodations.Select(
                        accommodationEntity => { return accommodationEntity.ConvertToBusinessObject(); }
                    ).ToList()),
                TripParts = new BindableCollection<TripPart>(
                    entity.TripParts.Select(
                        tripPartEntity => { return tripPartEntity.ConvertToBusinessObject(); }
                    ).ToList()
                ),
                TripNumber = entity.Number,
                StartDate = entity.StartDate,
                EndDate = entity.FinishDate,
                CreationDate = entity.Created,
                ModificationDate = entity.Modified,
                ExchangeRateDate = entity.ExchangeRateDate,
                CalculationDate = entity.CalculationDate,
                SettlementMonth = entity.SettlementMonth,
                TripNumberPattern = entity.TripNumberPattern,
                PLNInvoicesSum = entity.AmountInvoices,
                PLNAccommodationsSum = entity.AmountAccommodations,
                PLNLoansSum = entity.AmountLoans,
                TripPartsSum = entity.AmountAllowance,
                TimeLengthHome = entity.HomeLength,
                TimeLengthAway = entity.AwayLength,
                VehicleRegistrationNumberLabel = entity.VehicleRegistrationNumberLabel,
                IsAccommodationModifiedByUser = entity.IsAccommodationModifiedByUser,
                TmsTripId = entity.TmsTripId,
                AlimonyDeduction = entity.AlimonyDeduction,
                IsTripSettled = entity.IsTripSettled,
                IsMultiCurrency = entity.IsMultiCurrency,
                IsTemporaryTrip = entity.IsTemporaryTrip,
                IsDestinationCountryModifiedByUser = entity.IsDestinationCountryModifiedByUser,
                HomlandPartGenerationMode = entity.HomlandPartGenerationMode == null ? (TripPartGenerationMode?)null : (TripPartGenerationMode)entity.HomlandPartGenerationMode,
                ForeignCountryPartGenerationMode = entity.ForeignCountryPartGenerationMode == null ? (TripPartGenerationMode?)null : (TripPartGenerationMode)entity.ForeignCountryPartGenerationMode,
            };

            // DestinationCountry is filled only when the entity's country was loaded; otherwise
            // the trip keeps its default.
            if (entity.DestinationCountry != null) {
                trip.DestinationCountry = entity.DestinationCountry.ConvertToCountryObject();
            }

            // The flag is only ever raised, never cleared, so a false entity value leaves the
            // trip's default in place.
            if (entity.ManyDestinationCountries) {
                trip.ManyDestinationCountries = true;
            }

            // Turned back on before returning so later edits by callers raise notifications again.
            trip.IsNotifying = true;
            return trip;
        }

        /// <summary>
        /// Lighter mapping for trip lists: no child collections, TmsTripId,
        /// IsAccommodationModifiedByUser or generation modes are read, and notifications are not
        /// suspended while fields are assigned.
        /// </summary>
        public static Trip ConvertToListBusinessObject(this TripEntity entity)
        {
            var trip = new Trip {
                Id = entity.TripEntityId,
                Modified = entity.Modified,
                TripNumber = entity.Number,
                TripTarget = entity.TripTarget,
                ExchangeRateDate = entity.ExchangeRateDate,
                CalculationDate = entity.CalculationDate,
                SettlementMonth = entity.SettlementMonth,
                TripNumberPattern = entity.TripNumberPattern,
                PLNInvoicesSum = entity.AmountInvoices,
                PLNAccommodationsSum = entity.AmountAccommodations,
                PLNLoansSum = entity.AmountLoans,
                TripPartsSum = entity.AmountAllowance,
                StartDate = entity.StartDate,
                EndDate = entity.FinishDate,
                CreationDate = entity.Created,
                ModificationDate = entity.Modified,
                TimeLengthHome = entity.HomeLength,
                TimeLengthAway = entity.AwayLength,
                VehicleRegistrationNumberLabel = entity.VehicleRegistrationNumberLabel,
                AlimonyDeduction = entity.AlimonyDeduction,
                IsTripSettled = entity.IsTripSettled,
                IsTemporaryTrip = entity.IsTemporaryTrip,
                IsMultiCurrency = entity.IsMultiCurrency,
                IsDestinationCountryModifiedByUser = entity.IsDestinationCountryModifiedByUser,
            };

            // Unlike the full conversion, which assigns null through a null-conditional call, an
            // absent driver here leaves the trip's Driver at its default.
            if (entity.Driver != null) {
                trip.Driver = entity.Driver.ConvertToBusinessObject();
            }

            // Destination country and the many-countries flag follow the same rules as in
            // ConvertToBusinessObject.
            if (entity.DestinationCountry != null) {
                trip.DestinationCountry = entity.DestinationCountry.ConvertToCountryObject();
            }

            if (entity.ManyDestinationCountries) {
                trip.ManyDestinationCountries = true;
            }
            
            return trip;
        }
    }
}
