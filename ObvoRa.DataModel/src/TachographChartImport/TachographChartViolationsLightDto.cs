/*
 * Carries the same 18 violation flags as TachographChartViolations, together with the start and
 * end of the day, as a plain event derived from BaseEvent. It has no change notifications and no
 * Note text.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using System;

namespace ObvoRa.DataModel.TachographChartImport
{
    public class TachographChartViolationsLightDto : BaseEvent
    {
        public DateTime DayStartDate { get; set; }
        public DateTime DayEndDate { get; set; }
        public bool SwitchViolation { get; set; }
        public bool MultipleChartsUsed { get; set; }
        public bool DayExceededViolation { get; set; }
        public bool NotSupportedChart { get; set; }
        public bool DirtyChart { get; set; }
        public bool ActivitiesPeriodViolation { get; set; }
        public bool NameOrSurnameViolation { get; set; }
        public bool RegistrationNumberViolation { get; set; }
        public bool StartPlaceViolation { get; set; }
        public bool EndPlaceViolation { get; set; }
        public bool StartDateViolation { get; set; }
        public bool EndDateViolation { get; set; }
        public bool OdometerStartViolation { get; set; }
        public bool OdometerEndViolation { get; set; }
        public bool TimeMismatchViolation { get; set; }
        public bool BeginCountryViolation { get; set; }
        public bool EndCountryViolation { get; set; }
        public bool MissingActivitiesViolation { get; set; }

        /// <summary>
        /// This value is the same for every instance, whatever flags are set, so code that handles
        /// BaseEvent values can use it to recognise this type.
        /// </summary>
        public override EventType EventType => EventType.TachographChartViolationsLightDto;
    }
}
