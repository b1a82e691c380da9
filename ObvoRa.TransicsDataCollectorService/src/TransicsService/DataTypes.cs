/*
 * Defines the data types that the Transics SOAP client names; most have no members, and only the
 * ones with members carry data for the collector. Login is filled from configuration and sent with
 * every call, and each readout selection's AfterId is set from the saved cursor so that only files
 * past it come back. Each TachoFile is written to disk under its Id and file name, and once the
 * files load, the highest Id and latest ReadoutDate of the batch become the new cursor. Person
 * rows become DriverInfo values that are matched to stored drivers by card number, and Error and
 * Warning are what Check reads from each result.
 */
using System;

namespace ObvoRa.TransicsDataCollectorService.TransicsService
{
    // The selections and other data types that ServiceSoap names.
    public class AbsenceCodeSelection { }
    /// <summary>
    /// Classes with no members carry no data: an instance is sent as an element with nothing inside
    /// it.
    /// </summary>
    public class AbsenceDriver { }
    public class AbsenceSelection { }
    public class AbsenceSelection_V2 { }
    public class ActivityRemarkSelection { }
    public class ActivityReportSelection { }
    public class ActivityReportSelectionDetail { }
    public class ActivityReportSelectionDetail_V2 { }
    public class ActivityReportSelectionDetail_V3 { }
    public class ActivityReportSelectionDetail_With_Remark_Info { }
    public class ActivityReportSelectionDetail_With_TimePeriodType { }
    public class ActivityReportSelectionDetail_With_TimePeriodType_V2 { }
    public class ActivityReportSelection_V2 { }
    public class ActivityReportSelection_V3 { }
    public class ActivityReportSelection_V4 { }
    public class ActivityReportSelection_V5 { }
    public class ActivityReportSelection_With_Remark_Info { }
    public class ActivityReportSelection_With_TimePeriodType { }
    public class ActivityReportSelection_With_TimePeriodType_V2 { }
    public class ActivitySelection { }
    public class AlarmMessageSelection { }
    public class AlarmMessageSelection_V2 { }
    public class AlarmMessageSelection_V3 { }
    public class AlarmMessageSelection_V7 { }
    public class AssignDriverToGroup { }
    public class AssignGeoFenceSelection { }
    public class AssignGroupToDispatcher { }
    public class AssignIdentifiersToDispatchers { }
    public class AssignResourcesToGroup { }
    public class AssignVehicleToGroup { }
    public class BorderCrossingSelection { }
    public class ConsumptionReportSelection { }
    public class CorridorSelection { }
    public class CostCompensationCodeSelection { }
    public class CostCompensationReportSelection { }
    public class CostCompensationReportSelection_V3 { }
    public class DispatcherInsert { }
    public class DispatcherInsert_V2 { }
    public class DispatcherSelection { }
    public class DispatcherUpdate { }
    public class DistanceReportSelection { }
    public class DistanceReportSelection_V2 { }
    public class DoorlockCommand { }
    /// <summary>Which driver card readout files Get_DriverTachoReadoutFiles returns.</summary>
    public class DriverTachoReadoutSelection
    {
        /// <summary>Only files whose Id is greater than this.</summary>
        public long? AfterId { get; set; }
        /// <summary>
        /// Left null by the collector, which selects files by AfterId alone.
        /// </summary>
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
    }
    public class EcoAssistantSelection { }
    public class EcoMonitorReportSelection { }
    public class EcoMonitorReportSelection_V2 { }
    public class EcoPerformanceSelection { }
    public class EcoScoreSelection { }
    public class Error
    {
        /// <summary>
        /// Check throws with the Code and Message of only the first Error in a result, so any
        /// further errors in the same result go unreported.
        /// </summary>
        public string Code { get; set; }
        public string Message { get; set; }
    }
    public class FileSelection { }
    public class FileSend { }
    public class GeoFenceInsert { }
    public class GeoFenceSelection { }
    public class GeoFenceSelection_V3 { }
    public class GeoFenceUpdate { }
    public class GeoFenceVehicleSelection { }
    public class GetMapSelection { }
    public class GetMapSelection_V2 { }
    public class GetSmsCommunicationConfig { }
    public class GroupInsert { }
    public class GroupSelection { }
    public class GroupSelectionV2 { }
    public class Identifier { }
    public class IdentifierVehicle { }
    public class IdentifierViaRoute { }
    public class InfringementCodeSelection { }
    public class InfringementReportSelection { }
    public class InitiateRddDownload { }
    public class Insert_new_comment_on_trip { }
    public class Insert_new_job_on_trip { }
    public class Insert_new_place_on_trip { }
    public class Insert_new_product_on_trip { }
    public class InterfaceGeoFenceInsert_V2 { }
    public class InterfaceGeoFenceUpdate_V2 { }
    public class InterfacePersonInsert_V3 { }
    public class InterfacePersonUpdate_V3 { }
    public class InterfaceTrailerInsert { }
    public class InterfaceTrailerUpdate { }
    public class InterfaceVehicleSelection_V2 { }
    public class InterfaceVehicleSelection_V3 { }
    public class InterfaceVehicleSelection_V4 { }
    /// <summary>Credentials sent with every call (Get_MapImage takes the same parts one by one).</summary>
    public class Login
    {
        /// <summary>
        /// Each Login part comes from the configuration reader, and the same Login object is reused
        /// for all three calls of one cycle.
        /// </summary>
        public int SystemNr { get; set; }
        public string Dispatcher { get; set; }
        public string Password { get; set; }
        public string Integrator { get; set; }
        public string Language { get; set; }
    }
    public class MagellanDataSelection { }
    public class MagellanDataSelection_V2 { }
    public class MagellanGeoZoneSelection { }
    public class MagellanTracersSelection { }
    public class MailboxInfoSelection { }
    public class MergedTachoServiceTimesSelection { }
    public class NearestPositionSelection { }
    public class NextStopInsert { }
    public class POIInsert { }
    public class POISelection { }
    public class POISelection_V2 { }
    public class POIUpdate { }
    public class PalletReportSelection { }
    public class PersonInsert { }
    public class PersonInsert_V2 { }
    /// <summary>
    /// Get_Drivers is sent a new PersonSelection with nothing set, and a null Drivers array in the
    /// answer becomes an empty list.
    /// </summary>
    public class PersonSelection { }
    public class PersonSelection_V2 { }
    public class PersonSelection_V3 { }
    public class PersonSelection_V4 { }
    public class PersonUpdate { }
    public class PersonUpdate_V2 { }
    public class PlanningInsert { }
    public class PlanningItemSelection { }
    public class PlanningItemSelection_V2 { }
    public class PlanningModificationsSelection { }
    public class PlanningModificationsSelection_V2 { }
    public class PlanningModificationsSelection_V3 { }
    public class PlanningSelection { }
    public class PlanningSelection_V2 { }
    public class PlanningSelection_V3 { }
    public class PlanningUnplannedInfoSelection { }
    public class Position { }
    public class PositionAreaSelection { }
    public class PositionSelection { }
    public class PositionSelection_V2 { }
    public class PositionSelection_V3 { }
    public class PositionSelection_V4 { }
    public class ReeferCommand { }
    public class RefuelReportSelection { }
    public class RefuelReportSelection_V2 { }
    public class RefuelReportSelection_V3 { }
    public class Refueling { }
    public class RemainingDrivingRestingTimesSelection { }
    public class RemoveDriverFromGroup { }
    public class RemoveGroupFromDispatcher { }
    public class RemoveIdentifiersFromDispatchers { }
    public class RemoveResourcesFromGroup { }
    public class RemoveVehicleFromGroup { }
    public class SalaryPreCalculationSelection { }
    public class SalaryPreCalculationSelection_V2 { }
    public class ScannedDocumentSelection { }
    public class ScannedDocumentsSelection { }
    public class ScannedDocumentsSelection_V2 { }
    public class SecurityCommand { }
    public class SendDestination { }
    public class ServiceTimesSelection { }
    public class ServiceTimesSelection_V2 { }
    public class ServiceTimesSelection_V3 { }
    public class ServiceTimesSelection_V4 { }
    public class SetSmsCommunicationConfig { }
    public class SetTemperaturesSelection { }
    public class SmsCommunicationSelection { }
    public class StreetInfo { }
    public class SubcontractedVehicleSelection { }
    public class SubcontractedVehicleStrategy { }
    public class SummarizedTachoDataSelection { }
    public class TachoEventSelection { }
    public class TelemetricDataSelection { }
    public class TemperatureSelection { }
    public class TemperatureSelection_With_Trailer_Info { }
    public class TextMessageInboxSelection { }
    public class TextMessageInboxSelection_V2 { }
    public class TextMessageInboxSelection_With_VehicleSelection { }
    public class TextMessageInboxSelection_With_VehicleSelection_And_Treated_Status { }
    public class TextMessageOutboxSelection { }
    public class TextMessageOutboxSelection_V2 { }
    public class TextMessageOutboxSelection_With_Vehicle_Selection { }
    public class TextMessageOutboxSelection_With_Vehicle_Selection_And_Replies { }
    public class TextMessageReadSelection { }
    public class TextMessageSend { }
    public class TracerDistanceReportSelection { }
    public class TripReportSummarySelection { }
    public class UnAssignGeoFenceSelection { }
    public class VehicleActivitySelection { }
    public class VehicleInsert { }
    public class VehicleOnDateSelection { }
    public class VehicleSelection { }
    public class VehicleSelection_With_NextStop_Info { }
    public class VehicleSelection_With_NextStop_Info_And_VehicleProfile { }
    public class VehicleSelection_With_NextStop_Info_WithoutDate { }
    /// <summary>Which vehicle unit readout files Get_VehicleTachoReadoutFiles returns.</summary>
    public class VehicleTachoReadoutSelection
    {
        /// <summary>Only files whose Id is greater than this.</summary>
        public long? AfterId { get; set; }
        /// <summary>
        /// Null here too; the vehicle cursor is kept apart from the driver cursor, so each kind of
        /// file advances on its own.
        /// </summary>
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
    }
    public class VehicleUpdate { }
    public class ViaRouteInsert { }
    public class ViaRouteInsertGPX { }
    public class ViaRouteSelection { }
    public class ViaRouteUpdate { }
    public class ViaRouteVehicleSelection { }
    public class Warning
    {
        /// <summary>
        /// Each warning is logged as Transics: Code Message, and the call still counts as
        /// successful.
        /// </summary>
        public string Code { get; set; }
        public string Message { get; set; }
    }
    public class WhoTracksWhatSelection { }
    /// <summary>One tachograph readout file (.ddd) of a driver card or a vehicle unit.</summary>
    public class TachoFile
    {
        /// <summary>Increasing identifier of the file at Transics (the download cursor).</summary>
        public long Id { get; set; }
        /// <summary>
        /// Only the name part is kept, with the Id in front: Id 130 with FileName dir/abc.ddd is
        /// written as 130_abc.ddd in the drivers or vehicles folder.
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Files are written in Id order, and the cursor becomes the larger of the saved value and
        /// the batch's highest Id: a saved 120 and files 125 and 130 give 130. The batch's latest
        /// ReadoutDate becomes the last files date.
        /// </summary>
        public DateTime ReadoutDate { get; set; }
        /// <summary>
        /// A null Data is written as an empty file, so its path still reaches the loader.
        /// </summary>
        public byte[] Data { get; set; }
    }
    /// <summary>One driver as Get_Drivers returns it.</summary>
    public class Person
    {
        /// <summary>
        /// Drivers with an empty TransicsId or CardNumber are skipped, and a TransicsId that a
        /// stored driver already holds is not given out again.
        /// </summary>
        public string TransicsId { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        /// <summary>
        /// The stored driver is looked up by this card number alone, with null passed for the SSN.
        /// </summary>
        public string CardNumber { get; set; }
        /// <summary>
        /// Copied into DriverInfo along with the other fields, and a null value stays null.
        /// </summary>
        public DateTime? ValidityDate { get; set; }
    }
}
