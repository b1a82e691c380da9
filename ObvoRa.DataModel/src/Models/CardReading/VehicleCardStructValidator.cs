/*
 * Gathers validation warnings for a vehicle card download into one FileStructureWarnings
 * container. ValidateFile first reports the corrupted elements of the second card argument. It
 * then checks daily activity structures on the first card argument, trying first-generation, then
 * second-generation, then second-generation second-version structures, and stops at the first
 * family that has any elements. Each activity check orders the days by date, warns once for every
 * day missing between two consecutive dates, and flags days with no activity records. Finally,
 * second-generation activity structures are scanned for card records whose card number text is
 * empty.
 */
using System;
using System.Linq;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Converters.CardReading;
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Models.CardReading
{
    public class VehicleCardStructValidator
    {
        public FileStructureWarnings ValidateFile(VehicleCard vehicleCardWithValidSignature, VehicleCard vehicleCard)
        {
            var warnings = new FileStructureWarnings();
            ValidateCorruptedElements(vehicleCard, warnings);
            // Each of the first two checks returns false only when its structure type is absent.
            // If none of the three families exists, the last check adds a single
            // MissingDataActivitiesStruct warning.
            if (!ValidateVehicleActivities(vehicleCardWithValidSignature, warnings))
            {
                if (!ValidateVehicleSecondGenActivities(vehicleCardWithValidSignature, warnings))
                {
                    ValidateVehicleSecondGenSecondVerActivities(vehicleCardWithValidSignature, warnings);
                }
            }

            var dataActivities2ndGen = vehicleCardWithValidSignature.GetAllByType(typeof(DataActivitiesSecondGen)).Cast<DataActivitiesSecondGen>().ToList();
            // Only DataActivitiesSecondGen structures are scanned for card records. If there are
            // none, the warnings gathered so far are returned as they are.
            if (dataActivities2ndGen == null || !dataActivities2ndGen.Any()) return warnings;
            foreach (var actitivites in dataActivities2ndGen.Where(x => x.fileStructure?.VuCardIwData?.Records != null && x.fileStructure.DateOfDayDownloaded.NoOfRecords > 0))
            {
                var cardRecords = actitivites.fileStructure.VuCardIwData.Records.ToList();
                if (!cardRecords.Any()) continue;
                // The warning date comes from the first downloaded-day record. The filter above
                // leaves out structures where this record does not exist.
                var dateOfDay = actitivites.fileStructure.DateOfDayDownloaded.Records[0].DateOfDayDownloaded.RawDate;
                // Rebuilding the date from year, month and day drops any time of day, so the
                // warning shows only the date.
                var formattedDateOfDay = new DateTime(dateOfDay.Year, dateOfDay.Month, dateOfDay.Day);
                foreach (var cardRecord in cardRecords)
                {
                    // One warning is added for each record with an empty card number, so several
                    // such records on one day repeat the same dated warning.
                    if (string.IsNullOrEmpty(cardRecord.FullCardNumber.cardNumber.ToString()))
                    {
                        warnings.AddWarning(string.Format(Resources.IncorrectDriverDataWarning, formattedDateOfDay.ToString("dd.MM.yyyy")));
                    }
                }
            }

            return warnings;
        }

        /// <summary>
        /// Returns true as soon as any first-generation structures exist, even if no warning is
        /// produced. This is what stops the fallback to the second-generation checks.
        /// </summary>
        private bool ValidateVehicleActivities(VehicleCard vehicleCard, FileStructureWarnings warnings)
        {
            var dataActivities = vehicleCard.GetAllByType(typeof(DataActivities)).Cast<DataActivities>().ToList();
            if (dataActivities == null || !dataActivities.Any()) return false;
            var previousDate = DateTime.MinValue;
            foreach (var dataActivity in dataActivities.OrderBy(x => x.fileStructure.DateOfDayDownloaded.RawDate))
            {
                // Example: previousDate 3 March and a current date of 6 March differ by more than
                // one day, so 4 and 5 March are warned. Because of the else-if, a day reached
                // after a gap is not checked for zero activity changes. A duplicate date also
                // fails the one-day test but yields no warnings, since the gap loop does not run.
                if (previousDate != DateTime.MinValue && previousDate.AddDays(1) != dataActivity.fileStructure.DateOfDayDownloaded.RawDate)
                {
                    AddWarningforPeriod(previousDate, dataActivity.fileStructure.DateOfDayDownloaded.RawDate, warnings);
                }
                else if (dataActivity.fileStructure.VuActivityDailyData.NoOfActivityChanges == 0)
                {
                    warnings.AddWarning(Resources.MissingVehicleActivities + dataActivity.fileStructure.DateOfDayDownloaded.ToString("dd.MM.yyyy"));
                }

                previousDate = dataActivity.fileStructure.DateOfDayDownloaded.RawDate;
            }

            return true;
        }

        private bool ValidateVehicleSecondGenActivities(VehicleCard vehicleCard, FileStructureWarnings warnings)
        {
            var dataActivities = vehicleCard.GetAllByType(typeof(DataActivitiesSecondGen)).Cast<DataActivitiesSecondGen>().ToList();
            if (dataActivities == null || !dataActivities.Any()) return false;
            var previousDate = DateTime.MinValue;
            // Structures with no downloaded-day record are skipped. This keeps Records[0] valid
            // for both the ordering and the current date.
            foreach (var dataActivity in dataActivities.Where(x => x.fileStructure.DateOfDayDownloaded.NoOfRecords > 0).OrderBy(x => x.fileStructure.DateOfDayDownloaded.Records[0].DateOfDayDownloaded.RawDate))
            {
                var currentDate = dataActivity.fileStructure.DateOfDayDownloaded.Records[0].DateOfDayDownloaded.RawDate;
                if (previousDate != DateTime.MinValue && previousDate.AddDays(1) != currentDate)
                {
                    AddWarningforPeriod(previousDate, currentDate, warnings);
                }
                else if (dataActivity.fileStructure.VuActivityDailyData.NoOfRecords == 0)
                {
                    warnings.AddWarning(Resources.MissingVehicleActivities + currentDate.ToString("dd.MM.yyyy"));
                }

                previousDate = currentDate;
            }

            return true;
        }

        /// <summary>
        /// Being last in the fallback chain, this check returns nothing. It warns about missing
        /// activity structures instead of reporting back to the caller.
        /// </summary>
        private void ValidateVehicleSecondGenSecondVerActivities(VehicleCard vehicleCard, FileStructureWarnings warnings)
        {
            var dataActivities = vehicleCard.GetAllByType(typeof(DataActivitiesSecondGenSecondVer)).Cast<DataActivitiesSecondGenSecondVer>().ToList();
            if (dataActivities == null || !dataActivities.Any())
            {
                warnings.AddWarning(Resources.MissingDataActivitiesStruct);
                return;
            }

            var previousDate = DateTime.MinValue;
            foreach (var dataActivity in dataActivities.Where(x => x.fileStructure.DateOfDayDownloaded.NoOfRecords > 0).OrderBy(x => x.fileStructure.DateOfDayDownloaded.Records[0].DateOfDayDownloaded.RawDate))
            {
                var currentDate = dataActivity.fileStructure.DateOfDayDownloaded.Records[0].DateOfDayDownloaded.RawDate;
                if (previousDate != DateTime.MinValue && previousDate.AddDays(1) != currentDate)
                {
                    AddWarningforPeriod(previousDate, currentDate, warnings);
                }
                else if (dataActivity.fileStructure.VuActivityDailyData.NoOfRecords == 0)
                {
                    warnings.AddWarning(Resources.MissingVehicleActivities + currentDate.ToString("dd.MM.yyyy"));
                }

                previousDate = currentDate;
            }
        }

        private void AddWarningforPeriod(DateTime previousDate, DateTime nextDate, FileStructureWarnings warnings)
        {
            // Both ends are exclusive, so only the days strictly between the two dates are warned.
            // When nextDate is at most one day after previousDate, nothing is added.
            for (var date = previousDate.AddDays(1); date < nextDate; date = date.AddDays(1))
            {
                warnings.AddWarning(Resources.MissingVehicleActivities + date.ToString("dd.MM.yyyy"));
            }
        }

        private void ValidateCorruptedElements(VehicleCard vehicleCard, FileStructureWarnings warnings)
        {
            var corruptedFiles = vehicleCard.GetAllCorrupted();
            foreach (var corruptedFile in corruptedFiles)
            {
                // The warning text is the description of the corrupted element's runtime type
                // followed by a fixed corruption message.
                warnings.AddWarning(ElementaryFileToDescriptionConverter.Description(corruptedFile.GetType()) +
                                    Resources.CorruptedVehicleCardElement);
            }
        }
    }
}
