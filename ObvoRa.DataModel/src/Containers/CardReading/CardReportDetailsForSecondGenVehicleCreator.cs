/*
 * Builds a CardReportDetails summary from a second-generation vehicle unit download. It looks up
 * the overview, technical-data and events-and-faults sections on the card by their type, then
 * copies selected fields of each section's records into report objects. A missing section or a
 * zero record count leaves the matching report property unset instead of filling it with an empty
 * list. The technical-data section is read twice, and the second pass replaces the tachograph
 * details from the first. Speed information comes from the injected loader and is attached only
 * when it holds entries.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.TALBEZOFileReader;
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle;

namespace ObvoRa.DataModel.Containers.CardReading
{
    public class CardReportDetailsForSecondGenVehicleCreator : ICardReportDetailsCreator
    {
        /// <summary>
        /// Supplies the speed data; it is the only dependency, and Create uses it on every call.
        /// </summary>
        private readonly IVehicleSpeedLoader _vehicleSpeedLoader;

        public CardReportDetailsForSecondGenVehicleCreator(IVehicleSpeedLoader vehicleSpeedLoader)
        {
            _vehicleSpeedLoader = vehicleSpeedLoader;
        }

        /// <summary>
        /// Each section is handled independently, so a card can yield a report with any mix of
        /// company locks, controls, calibrations, tachograph, fault and speed data.
        /// </summary>
        public CardReportDetails Create(CardCommon vehicleCard)
        {
            var cardReportDetails = new CardReportDetails();

            // The card is indexed by section type and the result is cast; a null result makes the
            // whole overview block skip.
            var dataOverview = (DataOverviewSecondGen)vehicleCard[typeof(DataOverviewSecondGen)];
            if (dataOverview != null)
            {
                // Guarding on the record count keeps CompanyLocks null, not an empty list, when
                // the unit stored no locks.
                if (dataOverview.fileStructure.VuCompanyLocks.NoOfRecords > 0)
                {
                    cardReportDetails.CompanyLocks = dataOverview.fileStructure.VuCompanyLocks.Records.ToList().Select(x => new CardFileCompanyLocks()
                    {
                        LockStartDate =  x.LockInTime.RawDate,
                        LockEndDate = x.LockOutTime.RawDate,
                        CompanyName = x.CompanyName.Decoded,
                        LockingCardNumber = x.CompanyCardNumber.cardNumber.ToString()
                    }).ToList();
                }

                if (dataOverview.fileStructure.VuControlActivity.NoOfRecords > 0)
                {
                    // The four control-type flags (card download, unit download, printing,
                    // display) are combined into one text value by ControlDetails.FormatType.
                    cardReportDetails.ControlDetails = dataOverview.fileStructure.VuControlActivity.Records.ToList().Select(x => new ControlDetails()
                    {
                        ControlType = ControlDetails.FormatType(x.ControlType.CardDownloading, x.ControlType.VUdownloading, x.ControlType.Printing, x.ControlType.Display),
                        ControlCardNumber = x.ControlCardNumber.cardNumber.ToString(),
                        ControlTime = x.ControlTime.RawDate,
                        DownloadPeriodBegin = x.DownloadPeriodBeginTime.RawDate,
                        DownloadPeriodEnd = x.DownloadPeriodEndTime.RawDate
                    }).ToList();
                }
            }

            var technicalData = (DataTechnicalDataSecondGen)vehicleCard[typeof(DataTechnicalDataSecondGen)];

            if (technicalData != null)
            {
                // Each calibration record maps to one CalibrationDetails, keeping the new time
                // value as the calibration date.
                if (technicalData.fileStructure.VuCalibrationData.NoOfRecords > 0)
                {
                    cardReportDetails.CalibrationDetails = technicalData.fileStructure.VuCalibrationData.Records.ToList().Select(x => new CalibrationDetails
                    {
                        CalibrationDate = x.NewTimeValue.RawDate,
                        NextCalibrationDate = x.NextCalibrationDate.RawDate,
                        WorkshopName = x.WorkshopName.Decoded,
                        WorkshopAddress = x.WorkshopAddress.Decoded
                    }).ToList();
                }

                // The later tachograph block reads the same section type under the same
                // record-count test and replaces this object, so Generation "I" survives only if
                // that later lookup yields nothing.
                if (technicalData.fileStructure.VuIdentification.NoOfRecords > 0)
                cardReportDetails.TachographDetails = new TachographDetails
                {
                    ManufacturerName = technicalData.fileStructure.VuIdentification.Records.ToList().First().VuManufacturerName.Decoded,
                    SerialNumber = technicalData.fileStructure.VuIdentification.Records.ToList().First().VuSerialNumber.serialNumber.ToString(),
                    SoftwareVersion = technicalData.fileStructure.VuIdentification.Records.ToList().First().VuSoftwareIdentification.VuSoftwareVersion.ToString(),
                    Generation = "I"
                };
            }

            var eventFaultData = (DataEventsAndFaultsSecondGen)vehicleCard[typeof(DataEventsAndFaultsSecondGen)];
            if (eventFaultData != null)
            {
                if (eventFaultData.fileStructure.VuFaultData.NoOfRecords > 0)
                {
                    cardReportDetails.FaultDetails = eventFaultData.fileStructure.VuFaultData.Records.ToList().Select(x => new FaultDetails()
                    {
                        FaultBegin = x.FaultBeginTime.RawDate,
                        FaultEnd = x.FaultEndTime.RawDate,
                        FaultType = x.FaultType.ToString()
                    }).ToList();
                }

                if (eventFaultData.fileStructure.VuEventData.NoOfRecords > 0)
                {
                    // Events share the FaultDetails list with faults, so the list is created here
                    // when the fault block left it null.
                    if (cardReportDetails.FaultDetails == null)
                    {
                        cardReportDetails.FaultDetails = new List<FaultDetails>();
                    }

                    // Events are appended after faults: for example 2 fault records and 3 event
                    // records give 5 entries, the 2 faults first.
                    cardReportDetails.FaultDetails.AddRange(eventFaultData.fileStructure.VuEventData.Records.ToList().Select(x => new FaultDetails()
                    {
                        FaultBegin = x.EventBeginTime.RawDate,
                        FaultEnd = x.EventEndTime.RawDate,
                        FaultType = x.EventType.ToString()
                    }).ToList());
                }
            }

            // This repeats the technical-data lookup so that the full identification set can be
            // built.
            var tachograph = (DataTechnicalDataSecondGen)vehicleCard[typeof(DataTechnicalDataSecondGen)];

            if (tachograph != null)
            {
                if (tachograph.fileStructure.VuIdentification.NoOfRecords > 0)
                {
                    // This fuller object overwrites any earlier TachographDetails, adding
                    // manufacturer address, code, approval and part numbers, and the manufacturing
                    // date.
                    cardReportDetails.TachographDetails = new TachographDetails
                    {
                        ManufacturerName = tachograph.fileStructure.VuIdentification.Records.ToList().First().VuManufacturerName.Decoded,
                        ManufacturerAddress = tachograph.fileStructure.VuIdentification.Records.ToList().First().VuManufacturerAddress.Decoded,
                        ManufacturerCode = tachograph.fileStructure.VuIdentification.Records.ToList().First().VuSerialNumber.manufacturerCode.ToString(),
                        ApprovalNumber = tachograph.fileStructure.VuIdentification.Records.ToList().First().VuApprovalNumber.ToString(),
                        PartNumber = tachograph.fileStructure.VuIdentification.Records.ToList().First().VuPartNumber.ToString(),
                        ManufacturingDate = tachograph.fileStructure.VuIdentification.Records.ToList().First().VuManufacturingDate.RawDate,
                        SerialNumber = tachograph.fileStructure.VuIdentification.Records.ToList().First().VuSerialNumber.serialNumber.ToString(),
                        SoftwareVersion = tachograph.fileStructure.VuIdentification.Records.ToList().First().VuSoftwareIdentification.VuSoftwareVersion.ToString(),

                        Generation = "II"
                    };
                }
            }

            // The loader is called even when none of the sections above were found.
            var vehicleSpeedInformation = _vehicleSpeedLoader.GetData(vehicleCard);

            // A null or empty SpeedInformation collection sets the property to null, so the report
            // carries no speed section rather than an empty one.
            cardReportDetails.VehicleSpeedInformation = vehicleSpeedInformation.SpeedInformation != null && vehicleSpeedInformation.SpeedInformation.Any() ? vehicleSpeedInformation : null;

            return cardReportDetails;
        }
    }
}
