/*
 * Translates a tachograph event or fault text into its Polish counterpart for display. Convert
 * takes the bound value's text, and GetDescription compares it against a fixed chain of localized
 * resource strings. On a match it returns the paired PL resource; otherwise the text passes
 * through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ObvoRa.DataModel.ValueConverters
{
    using Localization = ObvoRa.Localization.Properties.Resources;
    /// <summary>
    /// Only Convert is usable; ConvertBack throws.
    /// </summary>
    public class EventFaultToTextConverter : IValueConverter
    {
        /// <summary>
        /// Works with any bound object, since only its ToString text is compared. An enum or a
        /// string therefore translates only if its text equals the resource text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value, or one whose text is empty, shows "-", so GetDescription never
            // receives null from here.
            if (string.IsNullOrEmpty(value?.ToString()))
            {
                return "-";
            }
            return GetDescription(value.ToString());
        }
        
        /// <summary>
        /// Public and static so callers can translate without a binding. Each comparison is an
        /// exact, case-sensitive string equality against the current resource value. If two
        /// resources ever held the same text, the earlier branch would win. A null argument matches
        /// nothing and is returned as null.
        /// </summary>
        public static string GetDescription(string eventFault)
        {
            string resultEventFault;
            // Fault entries are tested first, then event entries; the order only matters if
            // resource texts coincide.
            if (eventFault == Localization.FaultCard)
            {
                resultEventFault = Localization.FaultCardPL;
            }
            else if (eventFault == Localization.FaultDownloading)
            {
                resultEventFault = Localization.FaultDownloadingPL;               
            }
            else if (eventFault == Localization.FaultNoFurtherDetails)
            {
                resultEventFault = Localization.FaultNoFurtherDetailsPL;
            }
            else if (eventFault == Localization.FaultPrinter)
            {
                resultEventFault = Localization.FaultPrinterPL;
            }
            else if (eventFault == Localization.FaultSensor)
            {
                resultEventFault = Localization.FaultSensorPL;
            }
            else if (eventFault == Localization.FaultVUInternal)
            {
                resultEventFault = Localization.FaultVUInternalPL;
            }
            else if (eventFault == Localization.EventCardConflict)
            {
                resultEventFault = Localization.EventCardConflictPL;
            }
            else if (eventFault == Localization.EventCardInsertionWhileDriving)
            {
                resultEventFault = Localization.EventCardInsertionWhileDrivingPL;
            }
            else if (eventFault == Localization.EventDrivingWithoutCard)
            {
                resultEventFault = Localization.EventDrivingWithoutCardPL;
            }
            else if (eventFault == Localization.EventLastCardSessionNotCorrectlyClosed)
            {
                resultEventFault = Localization.EventLastCardSessionNotCorrectlyClosedPL;
            }
            else if (eventFault == Localization.EventMotionDataError)
            {
                resultEventFault = Localization.EventMotionDataErrorPL;
            }
            else if (eventFault == Localization.EventPowerSupplyInterruption)
            {
                resultEventFault = Localization.EventPowerSupplyInterruptionPL;
            }
            else if (eventFault == Localization.EventSensorRelatedSecurityBreachAttempt)
            {
                resultEventFault = Localization.EventSensorRelatedSecurityBreachAttemptPL;
            }
            else if (eventFault == Localization.EventTimeOverlap)
            {
                resultEventFault = Localization.EventTimeOverlapPL;
            }
            else if (eventFault == Localization.EventOverSpeedingError)
            {
                resultEventFault = Localization.EventOverSpeedingErrorPL;
            }
            else if (eventFault == Localization.EventVehicleCardDataInputIntegrityError)
            {
                resultEventFault = Localization.EventVehicleCardDataInputIntegrityErrorPL;
            }
            else if (eventFault == Localization.EventVehicleHardwareSabotage)
            {
                resultEventFault = Localization.EventVehicleHardwareSabotagePL;
            }
            else if (eventFault == Localization.EventVehicleInternalDataTransferError)
            {
                resultEventFault = Localization.EventVehicleInternalDataTransferErrorPL;
            }
            else if (eventFault == Localization.EventVehicleMotionSensorAuthenticationFailure)
            {
                resultEventFault = Localization.EventVehicleMotionSensorAuthenticationFailurePL;
            }
            else if (eventFault == Localization.EventVehicleStoredUserDataIntegrityError)
            {
                resultEventFault = Localization.EventVehicleStoredUserDataIntegrityErrorPL;
            }
            else if (eventFault == Localization.EventVehicleTachographCardAuthenticationFailure)
            {
                resultEventFault = Localization.EventVehicleTachographCardAuthenticationFailurePL;
            }
            else if (eventFault == Localization.EventVehicleUnauthorisedCaseOpening)
            {
                resultEventFault = Localization.EventVehicleUnauthorisedCaseOpeningPL;
            }
            else if (eventFault == Localization.EventVehicleUnauthorisedChangeOfMotionSensor)
            {
                resultEventFault = Localization.EventVehicleUnauthorisedChangeOfMotionSensorPL;
            }
            else if (eventFault == Localization.EventVehicleManufacturerSpecific)
            {
                // This is the last known entry; anything after it is treated as untranslated.
                resultEventFault = Localization.EventVehicleManufacturerSpecificPL;
            }
            else
            {
                // Unknown text, such as a code with no resource pair, is shown exactly as
                // received, not replaced by a placeholder.
                resultEventFault = eventFault;
            }
            return resultEventFault;           
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
