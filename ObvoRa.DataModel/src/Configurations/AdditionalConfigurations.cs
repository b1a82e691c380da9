/*
 * Defines enums for configuration choices. The first two carry LocalizedDescription attributes
 * that name Resources entries, and the last three have none. No member has an explicit value, so
 * the first member of each enum is 0 and is its default: default(PlaceChangeAsWork) is No and
 * default(GeneratedTripCountrySourceType) is FromTacho.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.DataModel.Configurations.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
   public enum GeneratedTripCountrySourceType
   {
      [LocalizedDescription(nameof(Resources.FromTacho), typeof(Resources))]
      FromTacho,
      [LocalizedDescription(nameof(Resources.FromGps), typeof(Resources))]
      FromGps,
      [LocalizedDescription(nameof(Resources.GeneratedTripCountrySourceTypeMixMode), typeof(Resources))]
      MixMode
   }

   public enum TripMonthType 
   {
      [LocalizedDescription(nameof(Resources.FromCurrentMonth), typeof(Resources))]
      FromCurrentMonth,
      [LocalizedDescription(nameof(Resources.FromTripStart), typeof(Resources))]
      FromTripStart,
      [LocalizedDescription(nameof(Resources.FromTripEnd), typeof(Resources))]
      FromTripEnd
   }

   public enum TimesheetMinimalPeriodsSource
   {
      MixMode,
      Trip,
      Gps
   }

   public enum TripHomelandAllowanceDurationSource
   {
      HomelandPart,
      AllParts
   }

   public enum PlaceChangeAsWork
   {
      No,
      Always,
      OnlyNotManual,
      SkipFerryTrain
   }
}
