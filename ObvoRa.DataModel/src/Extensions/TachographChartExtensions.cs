/*
 * Maps tachograph chart violation flags between the TachographChartViolations model and
 * DriverTachographChartViolationsEntity. Both methods copy the same eighteen violation properties
 * plus Note, one-to-one and in the same order. A new violation property has to be added to both
 * lists, or it will be lost in one direction. The two directions differ only in null handling:
 * writing accepts a null model and reading does not.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.TachographChartImport;

namespace ObvoRa.DataModel.Extensions
{
    public static class TachographChartExtensions
    {
     
        /// <summary>
        /// No key or relationship property is set here; only the violation values and Note are
        /// filled.
        /// </summary>
        public static DriverTachographChartViolationsEntity ConvertToEntity(this TachographChartViolations violations)
        {
            // A null model still yields an entity with every property at its default value, so
            // callers always get an entity instead of null.
            if (violations == null)
            {
                return new DriverTachographChartViolationsEntity();
            }

            return new DriverTachographChartViolationsEntity()
            {
                ActivitiesPeriodViolation = violations.ActivitiesPeriodViolation,
                DayExceededViolation = violations.DayExceededViolation,
                DirtyChart = violations.DirtyChart,
                EndPlaceViolation = violations.EndPlaceViolation,
                MultipleChartsUsed = violations.MultipleChartsUsed,
                NameOrSurnameViolation = violations.NameOrSurnameViolation,
                NotSupportedChart = violations.NotSupportedChart,
                OdometerEndViolation = violations.OdometerEndViolation,
                OdometerStartViolation = violations.OdometerStartViolation,
                RegistrationNumberViolation = violations.RegistrationNumberViolation,
                StartDateViolation = violations.StartDateViolation,
                EndDateViolation = violations.EndDateViolation,
                StartPlaceViolation = violations.StartPlaceViolation,
                SwitchViolation = violations.SwitchViolation,
                TimeMismatchViolation = violations.TimeMismatchViolation,
                BeginCountryViolation = violations.BeginCountryViolation,
                EndCountryViolation = violations.EndCountryViolation,
                MissingActivitiesViolation = violations.MissingActivitiesViolation,
                Note = violations.Note
            };
        }

        /// <summary>
        /// There is no null guard here, so calling this on a null entity throws
        /// NullReferenceException at the first property read.
        /// </summary>
        public static TachographChartViolations ConvertToModel(this DriverTachographChartViolationsEntity violations)
        {
            return new TachographChartViolations()
            {
                ActivitiesPeriodViolation = violations.ActivitiesPeriodViolation,
                DayExceededViolation = violations.DayExceededViolation,
                DirtyChart = violations.DirtyChart,
                EndPlaceViolation = violations.EndPlaceViolation,
                MultipleChartsUsed = violations.MultipleChartsUsed,
                NameOrSurnameViolation = violations.NameOrSurnameViolation,
                NotSupportedChart = violations.NotSupportedChart,
                OdometerEndViolation = violations.OdometerEndViolation,
                OdometerStartViolation = violations.OdometerStartViolation,
                RegistrationNumberViolation = violations.RegistrationNumberViolation,
                StartDateViolation = violations.StartDateViolation,
                EndDateViolation = violations.EndDateViolation,
                StartPlaceViolation = violations.StartPlaceViolation,
                SwitchViolation = violations.SwitchViolation,
                TimeMismatchViolation = violations.TimeMismatchViolation,
                BeginCountryViolation = violations.BeginCountryViolation,
                EndCountryViolation = violations.EndCountryViolation,
                MissingActivitiesViolation = violations.MissingActivitiesViolation,
                Note = violations.Note
            };
        }


    }
   
}
