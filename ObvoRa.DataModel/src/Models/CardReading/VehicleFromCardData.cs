/*
 * Builds a single active Vehicle container from vehicle unit download data, with one GetVehicle
 * overload per format: first generation, second generation and second generation version 2. Each
 * overload reads the registration number, the unit's current time, the previous download time and
 * the VIN from the overview data. From the technical data it takes the manufacturer name and a
 * calibration date, which is the latest valid old or new time over all calibration records. The
 * next calibration date is derived from that calibration date. A null overview gives null. Null
 * technical data leaves the manufacturer empty and both calibration dates null. The
 * second-generation overloads read only the first record of each record collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;

namespace ObvoRa.DataModel.Models.CardReading
{
    public class VehicleFromCardData
    {
        /// <summary>
        /// Number of years added to the latest calibration date to get the next one. For example,
        /// 2021-06-01 gives 2023-06-01.
        /// </summary>
        public const int NextCalibrationDuration = 2;

        /// <summary>
        /// First-generation format: the overview fields are single structures rather than record
        /// collections, so they are read directly.
        /// </summary>
        public static Containers.Vehicle.Vehicle GetVehicle(DataOverview dataOverview, DataTechnicalData techniclaData)
        {
            if (dataOverview == null)
            {
                return null;
            }

            string vehicleRegistrationNumber = dataOverview.fileStructure.VehicleRegistrationIdentification.vehicleRegistrationNumber.Decoded;
            int vehicleRegistrationNationNationCode = dataOverview.fileStructure.VehicleRegistrationIdentification.vehicleRegistrationNation.NationCode;
            DateTime currentDateTimeRawDate = dataOverview.fileStructure.CurrentDateTime.RawDate;
            // The null-conditional access passes null when there is no download activity block,
            // and the helper then returns null for the previous download date.
            DateTime? previewDownloadDate = GetPreviewDownloadDate(dataOverview.fileStructure.VuDownloadActivityData?.DownloadingTime);
            string tachographManufacturer = techniclaData != null
                                                ? techniclaData.fileStructure.VuIdentification.VuManufacturerName.Decoded
                                                : string.Empty;
            // The generation label ("I", "II" or "IIv2") is the only field that records which of
            // the three formats the vehicle came from.
            string tachographGeneration = "I";
            DateTime? calibrationDate = GetCalibrationDate(techniclaData);
            DateTime? nextCalibrationDate = GetNextCalibrationDate(calibrationDate);
            return new Containers.Vehicle.Vehicle
                {
                    IsActive = true,
                    VehicleIdentifications = new ObservableCollection<VehicleIdentification>
                        {
                            new VehicleIdentification
                                {
                                    RegistrationNumber = new VehicleRegistrationNumber(vehicleRegistrationNumber, null),
                                    RegistrationCountryCode = vehicleRegistrationNationNationCode,
                                    EquipmentCurrentDateTime = currentDateTimeRawDate,
                                    CalibrationDate = calibrationDate,
                                    NextCalibrationDate = nextCalibrationDate,
                                    PreviousDownloadDate = previewDownloadDate,
                                    TachographManufacturer = tachographManufacturer,
                                    TachographGeneration = tachographGeneration
                                }
                        },
                    VinNumber = dataOverview.fileStructure.VehicleIdentificationNumber.ToString()
                };
        }

        /// <summary>
        /// Second-generation format: every overview value is taken from Records[0], so any further
        /// records in these collections are ignored.
        /// </summary>
        public static Containers.Vehicle.Vehicle GetVehicle(DataOverviewSecondGen dataOverview,
                                                                DataTechnicalDataSecondGen techniclaData)
        {
            if (dataOverview == null)
            {
                return null;
            }

            string vehicleRegistrationNumber
                = dataOverview.fileStructure.VehicleRegistrationNumber.Records[0].Decoded;
            // This overload reads no registration nation, so the country code is always 0 for this
            // format.
            int vehicleRegistrationNationNationCode = 0;
            DateTime currentDateTimeRawDate
                = dataOverview.fileStructure.CurrentDateTime.Records[0].CurrentDateTime.RawDate;
            DateTime? previewDownloadDate
                = GetPreviewDownloadDate(
                    dataOverview.fileStructure.VuDownloadActivityData.Records[0].DownloadingTime);
            // NoOfRecords is checked before First(), so an identification collection with no
            // records gives an empty manufacturer instead of reaching First() on an empty
            // sequence.
            string tachographManufacturer = techniclaData != null
                                            && techniclaData.fileStructure.VuIdentification.NoOfRecords > 0
                                                ? techniclaData.fileStructure.VuIdentification.Records.ToList().First()
                                                               .VuManufacturerName.Decoded
                                                : string.Empty;
            string tachographGeneration = "II";
            DateTime? calibrationDate = GetCalibrationDate(techniclaData);
            DateTime? nextCalibrationDate = GetNextCalibrationDate(calibrationDate);
            return new Containers.Vehicle.Vehicle
                       {
                           IsActive = true,
                           VehicleIdentifications = new ObservableCollection<VehicleIdentification>
                                                    {
                                                        new VehicleIdentification
                                                            {
                                                                RegistrationNumber
                                                                    = new VehicleRegistrationNumber(
                                                                    vehicleRegistrationNumber,
                                                                    null),
                                                                RegistrationCountryCode
                                                                    = vehicleRegistrationNationNationCode,
                                                                EquipmentCurrentDateTime = currentDateTimeRawDate,
                                                                CalibrationDate = calibrationDate,
                                                                NextCalibrationDate = nextCalibrationDate,
                                                                PreviousDownloadDate = previewDownloadDate,
                                                                TachographManufacturer = tachographManufacturer,
                                                                TachographGeneration = tachographGeneration
                                                            }
                                                    },
                           VinNumber
                               = dataOverview.fileStructure.VehicleIdentificationNumber.Records[0]
                                             .VehicleIdentificationNumber.ToString()
                       };
        }

        /// <summary>
        /// Same steps as the second-generation overload, except the nation code is read and the
        /// label is "IIv2".
        /// </summary>
        public static Containers.Vehicle.Vehicle GetVehicle(DataOverviewSecondGenSecondVer dataOverview,
            DataTechnicalDataSecondGenSecondVer techniclaData)
        {
            if (dataOverview == null)
            {
                return null;
            }

            string vehicleRegistrationNumber
                = dataOverview.fileStructure.VehicleRegistrationNumber.Records[0].Decoded;
            // The nation code comes from the same first registration record as the number itself.
            int vehicleRegistrationNationNationCode
                = dataOverview.fileStructure.VehicleRegistrationNumber.Records[0].vehicleRegistrationNation.NationCode;
            DateTime currentDateTimeRawDate
                = dataOverview.fileStructure.CurrentDateTime.Records[0].CurrentDateTime.RawDate;
            DateTime? previewDownloadDate
                = GetPreviewDownloadDate(
                    dataOverview.fileStructure.VuDownloadActivityData.Records[0].DownloadingTime);
            string tachographManufacturer = techniclaData != null
                                            && techniclaData.fileStructure.VuIdentification.NoOfRecords > 0
                                                ? techniclaData.fileStructure.VuIdentification.Records.ToList().First()
                                                               .VuManufacturerName.Decoded
                                                : string.Empty;
            string tachographGeneration = "IIv2";
            DateTime? calibrationDate = GetCalibrationDate(techniclaData);
            DateTime? nextCalibrationDate = GetNextCalibrationDate(calibrationDate);
            return new Containers.Vehicle.Vehicle
                       {
                           IsActive = true,
                           VehicleIdentifications = new ObservableCollection<VehicleIdentification>
                                                        {
                                                            new VehicleIdentification
                                                                {
                                                                    RegistrationNumber
                                                                        = new VehicleRegistrationNumber(
                                                                        vehicleRegistrationNumber,
                                                                        null),
                                                                    RegistrationCountryCode
                                                                        = vehicleRegistrationNationNationCode,
                                                                    EquipmentCurrentDateTime = currentDateTimeRawDate,
                                                                    CalibrationDate = calibrationDate,
                                                                    NextCalibrationDate = nextCalibrationDate,
                                                                    PreviousDownloadDate = previewDownloadDate,
                                                                    TachographManufacturer = tachographManufacturer,
                                                                    TachographGeneration = tachographGeneration
                                                                }
                                                        },
                           VinNumber
                               = dataOverview.fileStructure.VehicleIdentificationNumber.Records[0]
                                             .VehicleIdentificationNumber.ToString()
                       };
        }

        /// <summary>
        /// Returns RawDate only when the time is valid. Both a missing time and an invalid time
        /// become null, so callers cannot tell the two apart.
        /// </summary>
        private static DateTime? GetPreviewDownloadDate(TALBEZOFileReader.FileStructure.DataTypes.TimeReal downloadingTime)
        {
            if (downloadingTime == null)
            {
                return null;
            }

            return downloadingTime.IsValid ? downloadingTime.RawDate : (DateTime?)null;
        }

        /// <summary>
        /// Pools the valid NewTimeValue and the valid OldTimeValue of every calibration entry into
        /// one list and returns the latest of them. For example, entries (new 2021-06-01, old
        /// 2019-06-01) and (new 2020-01-10, old invalid) give 2021-06-01. If no time is valid, the
        /// result is null.
        /// </summary>
        private static DateTime? GetCalibrationDate(DataTechnicalData techniclaData)
        {
            if (techniclaData == null)
            {
                return null;
            }

            if (techniclaData.fileStructure.VuCalibrationData == null)
            {
                return null;
            }

            // Here the calibration records are keyed entries, so each time is reached through the
            // entry's Value.
            List<DateTime> calibrationDateTimes
                = techniclaData.fileStructure.VuCalibrationData.VuCalibrationRecords
                               .Where(x => x.Value.NewTimeValue.IsValid)
                               .Select(x => x.Value.NewTimeValue.RawDate)
                               .ToList();
            // Old times are appended after the new ones. The order does not matter because the
            // list is sorted before a value is picked.
            calibrationDateTimes.AddRange(
                techniclaData.fileStructure.VuCalibrationData.VuCalibrationRecords
                             .Where(x => x.Value.OldTimeValue.IsValid)
                             .Select(x => x.Value.OldTimeValue.RawDate));
            if (!calibrationDateTimes.Any())
            {
                return null;
            }

            // Sorting in descending order and taking the first element yields the maximum date.
            // Equal dates do not change the result.
            return calibrationDateTimes.OrderByDescending(x => x).First();
        }

        /// <summary>
        /// Second-generation version of the calibration lookup, with the same pooling of old and
        /// new times. It also returns null right away when the record count is 0.
        /// </summary>
        private static DateTime? GetCalibrationDate(DataTechnicalDataSecondGen techniclaData)
        {
            if (techniclaData == null)
            {
                return null;
            }

            if (techniclaData.fileStructure.VuCalibrationData == null
                || techniclaData.fileStructure.VuCalibrationData.NoOfRecords == 0)
            {
                return null;
            }

            // ToList() materialises the records before filtering. The collection is enumerated
            // once for the new times and again below for the old times.
            List<DateTime> calibrationDateTimes
                = techniclaData.fileStructure.VuCalibrationData.Records.ToList()
                               .Where(x => x.NewTimeValue.IsValid)
                               .Select(x => x.NewTimeValue.RawDate)
                               .ToList();
            calibrationDateTimes.AddRange(
                techniclaData.fileStructure.VuCalibrationData.Records.ToList()
                             .Where(x => x.OldTimeValue.IsValid)
                             .Select(x => x.OldTimeValue.RawDate));
            if (!calibrationDateTimes.Any())
            {
                return null;
            }

            return calibrationDateTimes.OrderByDescending(x => x).First();
        }

        /// <summary>
        /// Identical logic for the second-generation version 2 types. Only the parameter type
        /// differs from the overload above.
        /// </summary>
        private static DateTime? GetCalibrationDate(DataTechnicalDataSecondGenSecondVer techniclaData)
        {
            if (techniclaData == null)
            {
                return null;
            }

            if (techniclaData.fileStructure.VuCalibrationData == null
                || techniclaData.fileStructure.VuCalibrationData.NoOfRecords == 0)
            {
                return null;
            }

            List<DateTime> calibrationDateTimes
                = techniclaData.fileStructure.VuCalibrationData.Records.ToList()
                               .Where(x => x.NewTimeValue.IsValid)
                               .Select(x => x.NewTimeValue.RawDate)
                               .ToList();
            calibrationDateTimes.AddRange(
                techniclaData.fileStructure.VuCalibrationData.Records.ToList()
                             .Where(x => x.OldTimeValue.IsValid)
                             .Select(x => x.OldTimeValue.RawDate));
            // This branch is reached when records exist but none of their old or new times is
            // valid.
            if (!calibrationDateTimes.Any())
            {
                return null;
            }

            return calibrationDateTimes.OrderByDescending(x => x).First();
        }

        /// <summary>
        /// A missing calibration date stays missing. Otherwise NextCalibrationDuration years are
        /// added with DateTime.AddYears, which moves 29 February to 28 February when the target
        /// year is not a leap year. For example, 2020-02-29 becomes 2022-02-28.
        /// </summary>
        private static DateTime? GetNextCalibrationDate(DateTime? calibrationDate)
        {
            if (!calibrationDate.HasValue)
            {
                return null;
            }

            DateTime nextCalibrationDate = calibrationDate.GetValueOrDefault()
                                                          .AddYears(NextCalibrationDuration);
            return nextCalibrationDate;
        }
    }
}
