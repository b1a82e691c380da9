/*
 * Builds the report details for a vehicle unit download by looking up three data blocks on the
 * card by type, mapping each block's record collections into report items, and then attaching
 * speed data from the injected loader. Each block is optional: when a lookup yields null, that
 * part of the report is left as the freshly constructed CardReportDetails has it. A collection is
 * mapped only when its record count is above zero, so an empty collection leaves the matching
 * property unset rather than holding an empty list.
 */
using System.Linq;
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle;

namespace ObvoRa.DataModel.Containers.CardReading
{
    public class CardReportDetailsForVehicleCreator : ICardReportDetailsCreator
    {
        /// <summary>
        /// Supplies speed information and is asked once per Create call, with the same card.
        /// </summary>
        private readonly Models.CardReading.Interfaces.IVehicleSpeedLoader _vehicleSpeedLoader;
        public CardReportDetailsForVehicleCreator(Models.CardReading.Interfaces.IVehicleSpeedLoader vehicleSpeedLoader)
        {
            _vehicleSpeedLoader = vehicleSpeedLoader;
        }

        public CardReportDetails Create(CardCommon vehicleCard)
        {
            CardReportDetails reportDetails = new CardReportDetails();

            // The card indexer is keyed by block type, and a null result skips the company lock
            // and control mapping.
            DataOverview dataOverview = (DataOverview) vehicleCard[typeof(DataOverview)];
            if (dataOverview != null)
            {
                // With no locks, CompanyLocks stays unset, and ReadFilesInfo.IsWarning counts that
                // as a warning because no active lock exists.
                if (dataOverview.fileStructure.VuCompanyLocksData.NoOfLocks > 0)
                {
                    reportDetails.CompanyLocks = dataOverview.fileStructure.VuCompanyLocksData.VuCompanyLocksRecords.Values
                        .Select(x => new CardFileCompanyLocks
                        {
                            LockStartDate = x.LockInTime.RawDate,
                            LockEndDate = x.LockOutTime.RawDate,
                            CompanyName = x.CompanyName.Decoded,
                            LockingCardNumber = x.CompanyCardNumber.cardNumber.ToString()
                        })
                        .ToList();
                }
                
                if (dataOverview.fileStructure.VuControlActivityData.NoOfControls > 0)
                {
                    reportDetails.ControlDetails = dataOverview.fileStructure.VuControlActivityData.VuControlActivityRecords.Values
                        .Select(x => new ControlDetails
                        {
                            ControlType = ControlDetails.FormatType(x.ControlType.CardDownloading, x.ControlType.VUdownloading, x.ControlType.Printing, x.ControlType.Display),
                            ControlCardNumber = x.ControlCardNumber.cardNumber.ToString(),
                            ControlTime = x.ControlTime.RawDate,
                            DownloadPeriodBegin = x.DownloadPeriodBeginTime.RawDate,
                            DownloadPeriodEnd = x.DownloadPeriodEndTime.RawDate
                        }).ToList();
                }
            }

            DataTechnicalData dataTechnicalData = (DataTechnicalData) vehicleCard[typeof(DataTechnicalData)];
            if (dataTechnicalData != null)
            {
                if (dataTechnicalData.fileStructure.VuCalibrationData.NoOfVuCalibrationRecords > 0)
                {
                    // Each calibration record keeps its new time value as the calibration date,
                    // along with the next due date and the workshop's decoded name and address.
                    reportDetails.CalibrationDetails = dataTechnicalData.fileStructure.VuCalibrationData.VuCalibrationRecords.Values
                        .Select(x => new CalibrationDetails
                        {
                            CalibrationDate = x.NewTimeValue.RawDate,
                            NextCalibrationDate = x.NextCalibrationDate.RawDate,
                            WorkshopName = x.WorkshopName.Decoded,
                            WorkshopAddress = x.WorkshopAddress.Decoded
                        }).ToList();
                }

                reportDetails.TachographDetails = new TachographDetails
                {
                    ManufacturerName = dataTechnicalData.fileStructure.VuIdentification.VuManufacturerName.Decoded,
                    ManufacturerAddress = dataTechnicalData.fileStructure.VuIdentification.VuManufacturerAddress.Decoded,
                    ManufacturerCode = dataTechnicalData.fileStructure.VuIdentification.VuSerialNumber.manufacturerCode.ToString(),
                    ApprovalNumber = dataTechnicalData.fileStructure.VuIdentification.VuApprovalNumber.ToString(),
                    PartNumber = dataTechnicalData.fileStructure.VuIdentification.VuPartNumber.ToString(),
                    ManufacturingDate = dataTechnicalData.fileStructure.VuIdentification.VuManufacturingDate.RawDate,
                    SerialNumber = dataTechnicalData.fileStructure.VuIdentification.VuSerialNumber.serialNumber.ToString(),
                    SoftwareVersion = dataTechnicalData.fileStructure.VuIdentification.VuSoftwareIdentification.VuSoftwareVersion.ToString(),
                    Generation = "I"
                };
            }

            DataEventsAndFaults dataEventsAndFaults = (DataEventsAndFaults) vehicleCard[typeof(DataEventsAndFaults)];
            if (dataEventsAndFaults != null)
            {
                // Each fault record maps its begin and end times and the text of its fault type.
                if (dataEventsAndFaults.fileStructure.VuFaultData.NoOfVuFaults > 0)
                {
                    reportDetails.FaultDetails = dataEventsAndFaults.fileStructure.VuFaultData.VuFaultRecords.Values
                        .Select(x => new FaultDetails
                        {
                            FaultBegin = x.FaultBeginTime.RawDate,
                            FaultEnd = x.FaultEndTime.RawDate,
                            FaultType = x.FaultType.ToString()
                        }).ToList();
                }

                // Events are appended after faults in the same list, so two faults and three
                // events give five entries, with the faults first.
                if (dataEventsAndFaults.fileStructure.VuEventData.NoOfVuEvents > 0)
                {
                    // Creates the list only when no faults were mapped; otherwise the existing
                    // fault list is extended.
                    if (reportDetails.FaultDetails == null)
                    {
                        reportDetails.FaultDetails = new System.Collections.Generic.List<FaultDetails>();
                    }
                    reportDetails.FaultDetails.AddRange(dataEventsAndFaults.fileStructure.VuEventData.VuEventRecords.Values
                        .Select(x => new FaultDetails
                        {
                            FaultBegin = x.EventBeginTime.RawDate,
                            FaultEnd = x.EventEndTime.RawDate,
                            FaultType = x.EventType.ToString()
                        }).ToList());
                }
            }

            Models.CardReading.VehicleSpeedInformation vehicleInformation = _vehicleSpeedLoader.GetData(vehicleCard);
            // Speed data is kept only when its list is non-null and has at least one entry;
            // otherwise the property is set to null.
            reportDetails.VehicleSpeedInformation = vehicleInformation.SpeedInformation != null && vehicleInformation.SpeedInformation.Any() ? vehicleInformation : null;

            return reportDetails;
        }
    }
}
