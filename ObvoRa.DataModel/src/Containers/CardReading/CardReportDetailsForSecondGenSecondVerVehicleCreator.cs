/*
 * Builds a CardReportDetails from a second-generation, second-version vehicle unit download. It
 * looks up the overview, technical-data and events-and-faults files on the card by type, maps each
 * record set into the display containers, and finally asks the injected speed loader for speed
 * data. A section is filled only when its file is present and holds records, so any list,
 * TachographDetails or VehicleSpeedInformation can come back null. CardReportDetailsCreatorFactory
 * chooses this builder for vehicle cards that have neither a first-generation nor a
 * second-generation overview file.
 */
using System.Linq;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Models.CardReading;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle;

namespace ObvoRa.DataModel.Containers.CardReading
{
    public class CardReportDetailsForSecondGenSecondVerVehicleCreator : ICardReportDetailsCreator
    {
        /// <summary>
        /// Supplied by the caller and used once per Create call to load speed data for the same
        /// card.
        /// </summary>
        readonly IVehicleSpeedLoader _vehicleSpeedLoader;

        public CardReportDetailsForSecondGenSecondVerVehicleCreator(IVehicleSpeedLoader vehicleSpeedLoader)
        {
            _vehicleSpeedLoader = vehicleSpeedLoader;
        }

        /// <summary>
        /// Steps run in a fixed order: overview, technical data, events and faults, identification
        /// again, then speed. The later identification block decides the final TachographDetails.
        /// </summary>
        public CardReportDetails Create(CardCommon vehicleCard)
        {
            var details = new CardReportDetails();

            // The card's indexer is looked up by the file's type, and the null check below covers
            // a card that lacks this file.
            var dataOverview = (DataOverviewSecondGenSecondVer)vehicleCard[typeof(DataOverviewSecondGenSecondVer)];
            if (dataOverview != null)
            {
                // Locks are copied one to one, with the card number stored as text. With zero
                // records CompanyLocks stays null rather than empty.
                if (dataOverview.fileStructure.VuCompanyLocks.NoOfRecords > 0)
                    details.CompanyLocks = dataOverview.fileStructure.VuCompanyLocks.Records.ToList().Select(x => new CardFileCompanyLocks
                    {
                        LockStartDate = x.LockInTime.RawDate,
                        LockEndDate = x.LockOutTime.RawDate,
                        CompanyName = x.CompanyName.Decoded,
                        LockingCardNumber = x.CompanyCardNumber.cardNumber.ToString(),

                    }).ToList();

                // ControlType is built by ControlDetails.FormatType from four flags: card
                // download, VU download, printing and display.
                if (dataOverview.fileStructure.VuControlActivity.NoOfRecords > 0)
                    details.ControlDetails = dataOverview.fileStructure.VuControlActivity.Records.ToList().Select(x => new ControlDetails
                    {
                        ControlType = ControlDetails.FormatType(x.ControlType.CardDownloading, x.ControlType.VUdownloading, x.ControlType.Printing, x.ControlType.Display),
                        ControlCardNumber = x.ControlCardNumber.cardNumber.ToString(),
                        ControlTime = x.ControlTime.RawDate,
                        DownloadPeriodBegin = x.DownloadPeriodBeginTime.RawDate,
                        DownloadPeriodEnd = x.DownloadPeriodEndTime.RawDate,

                    }).ToList();

            }

            var dataTechnicalData = (DataTechnicalDataSecondGenSecondVer)vehicleCard[typeof(DataTechnicalDataSecondGenSecondVer)];
            if (dataTechnicalData != null)
            {
                // CalibrationDate is taken from the record's new time value, not from a separate
                // calibration field.
                if (dataTechnicalData.fileStructure.VuCalibrationData.NoOfRecords > 0)
                    details.CalibrationDetails = dataTechnicalData.fileStructure.VuCalibrationData.Records.ToList().Select(x => new CalibrationDetails
                    {
                        CalibrationDate = x.NewTimeValue.RawDate,
                        NextCalibrationDate = x.NextCalibrationDate.RawDate,
                        WorkshopName = x.WorkshopName.Decoded,
                        WorkshopAddress = x.WorkshopAddress.Decoded,

                    }).ToList();

                // Fills identification only when at least one VuIdentification record exists.
                // The block further down replaces this object whenever
                // identification records exist.
                if (dataTechnicalData.fileStructure.VuIdentification.NoOfRecords > 0)
                details.TachographDetails = new TachographDetails
                {
                    ManufacturerName = dataTechnicalData.fileStructure.VuIdentification.Records.ToList().First().VuManufacturerName.Decoded,
                    SerialNumber = dataTechnicalData.fileStructure.VuIdentification.Records.ToList().First().VuSerialNumber.serialNumber.ToString(),
                    SoftwareVersion = dataTechnicalData.fileStructure.VuIdentification.Records.ToList().First().VuSoftwareIdentification.VuSoftwareVersion.ToString(),
                    Generation = "I",

                };
            }

            var dataEventsAndFaults = (DataEventsAndFaultsSecondGenSecondVer)vehicleCard[typeof(DataEventsAndFaultsSecondGenSecondVer)];
            if (dataEventsAndFaults != null)
            {
                // Faults are added before events, so in the combined list all fault entries come
                // first.
                if (dataEventsAndFaults.fileStructure.VuFaultData.NoOfRecords > 0)
                    details.FaultDetails = dataEventsAndFaults.fileStructure.VuFaultData.Records.ToList().Select(x => new FaultDetails
                    {
                        FaultBegin = x.FaultBeginTime.RawDate,
                        FaultEnd = x.FaultEndTime.RawDate,
                        FaultType = x.FaultType.ToString(),

                    }).ToList();

                // Events share the FaultDetails list with faults, each mapped to begin, end and
                // type text.
                if (dataEventsAndFaults.fileStructure.VuEventData.NoOfRecords > 0)
                {
                    // The list is created here only when no fault records were read; otherwise
                    // events are appended to the fault list.
                    if (details.FaultDetails == null)
                        details.FaultDetails = new System.Collections.Generic.List<FaultDetails>();


                    details.FaultDetails.AddRange(dataEventsAndFaults.fileStructure.VuEventData.Records.ToList().Select(x => new FaultDetails
                    {
                        FaultBegin = x.EventBeginTime.RawDate,
                        FaultEnd = x.EventEndTime.RawDate,
                        FaultType = x.EventType.ToString(),

                    }).ToList());
                }


            }

            // Reads the same technical-data file again. This version adds the manufacturer address
            // and code, the approval and part numbers and the manufacturing date, all taken from
            // the first identification record only.
            var dataTechnicalData2 = (DataTechnicalDataSecondGenSecondVer)vehicleCard[typeof(DataTechnicalDataSecondGenSecondVer)];
            if (dataTechnicalData2 != null)
            {
                if (dataTechnicalData2.fileStructure.VuIdentification.NoOfRecords > 0)
                {
                    // Generation is set to "II" here, so any card with identification records ends
                    // with this label.
                    details.TachographDetails = new TachographDetails
                    {
                        ManufacturerName = dataTechnicalData2.fileStructure.VuIdentification.Records.ToList().First().VuManufacturerName.Decoded,
                        ManufacturerAddress = dataTechnicalData2.fileStructure.VuIdentification.Records.ToList().First().VuManufacturerAddress.Decoded,
                        ManufacturerCode = dataTechnicalData2.fileStructure.VuIdentification.Records.ToList().First().VuSerialNumber.manufacturerCode.ToString(),
                        ApprovalNumber = dataTechnicalData2.fileStructure.VuIdentification.Records.ToList().First().VuApprovalNumber.ToString(),
                        PartNumber = dataTechnicalData2.fileStructure.VuIdentification.Records.ToList().First().VuPartNumber.ToString(),
                        ManufacturingDate = dataTechnicalData2.fileStructure.VuIdentification.Records.ToList().First().VuManufacturingDate.RawDate,
                        SerialNumber = dataTechnicalData2.fileStructure.VuIdentification.Records.ToList().First().VuSerialNumber.serialNumber.ToString(),
                        SoftwareVersion = dataTechnicalData2.fileStructure.VuIdentification.Records.ToList().First().VuSoftwareIdentification.VuSoftwareVersion.ToString(),
                        Generation = "II",

                    };
                }

            }

            // Speed data is kept only when its SpeedInformation has at least one entry. A null or
            // empty sequence leaves VehicleSpeedInformation null.
            var vehicleSpeedData = _vehicleSpeedLoader.GetData(vehicleCard);
            details.VehicleSpeedInformation = vehicleSpeedData.SpeedInformation?.Any() == true
                    ? vehicleSpeedData
                    : null;


            return details;
        }
    }
}
