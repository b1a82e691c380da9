/*
 * Gathers the sections of a vehicle card report. Each list stays null when its source has no
 * records, and IsActiveCompanyLock gives false for a null or empty lock list.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Models.CardReading;

namespace ObvoRa.DataModel.Containers.CardReading
{
    public class CardReportDetails
    {
        public List<CardFileCompanyLocks> CompanyLocks { get; set; }
        public List<CalibrationDetails> CalibrationDetails { get; set; }
        public List<FaultDetails> FaultDetails { get; set; }
        public List<ControlDetails> ControlDetails { get; set; }
        public TachographDetails TachographDetails { get; set; }
        public VehicleSpeedInformation VehicleSpeedInformation { get; set; }

        public bool IsActiveCompanyLock => CompanyLocks?.Any(x => x.IsActive) == true;
    }
}
