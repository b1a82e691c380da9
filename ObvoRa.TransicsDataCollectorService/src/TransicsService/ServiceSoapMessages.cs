/*
 * Declares wrapped SOAP message contracts for operations whose last parameter is a nullable flag,
 * each request paired with a response for the same operation. Every body member is in the Transics
 * namespace, and Order fixes its position inside the wrapper element: Login first, then the
 * selection or ids, then the flag. Each response wraps one result member named after the operation
 * with Result appended.
 */
using System.ServiceModel;
using System.Xml.Serialization;

namespace ObvoRa.TransicsDataCollectorService.TransicsService
{
    // Wrapped request/response messages of the operations with nillable parameters.
    [MessageContract(WrapperName="Get_Trailers_V2",WrapperNamespace="http://transics.org",IsWrapped=true)]
    public class Get_Trailers_V2Request
    {
        [MessageBodyMember(Namespace="http://transics.org",Order=0)]public Login Login;
        [MessageBodyMember(Namespace="http://transics.org",Order=1)]public VehicleSelection VehicleSelection;
        /// <summary>
        /// With XmlElement IsNullable set, a null flag is still written, as an element marked nil,
        /// rather than being left out of the body.
        /// </summary>
        [MessageBodyMember(Namespace="http://transics.org",Order=2)][XmlElement(IsNullable=true)]public bool? ExcludeInactiveTrailers;
    }

    [MessageContract(WrapperName="Get_Trailers_V2Response",WrapperNamespace="http://transics.org",IsWrapped=true)]
    public class Get_Trailers_V2Response
    {
        [MessageBodyMember(Namespace="http://transics.org",Order=0)]public GetTrailerResult Get_Trailers_V2Result;
    }

    [MessageContract(WrapperName="Get_AlarmMessages_V4",WrapperNamespace="http://transics.org",IsWrapped=true)]
    public class Get_AlarmMessages_V4Request
    {
        [MessageBodyMember(Namespace="http://transics.org",Order=0)]public Login Login;
        [MessageBodyMember(Namespace="http://transics.org",Order=1)]public AlarmMessageSelection AlarmMessageSelection;
        [MessageBodyMember(Namespace="http://transics.org",Order=2)][XmlElement(IsNullable=true)]public bool? OnlyVisiblePopups;
    }

    [MessageContract(WrapperName="Get_AlarmMessages_V4Response",WrapperNamespace="http://transics.org",IsWrapped=true)]
    public class Get_AlarmMessages_V4Response
    {
        [MessageBodyMember(Namespace="http://transics.org",Order=0)]public GetAlarmMessage_V4 Get_AlarmMessages_V4Result;
    }

    [MessageContract(WrapperName="Update_AlarmMessages_Treated",WrapperNamespace="http://transics.org",IsWrapped=true)]
    public class Update_AlarmMessages_TreatedRequest
    {
        [MessageBodyMember(Namespace="http://transics.org",Order=0)]public Login Login;
        [MessageBodyMember(Namespace="http://transics.org",Order=1)]public long[] AlarmIDs;
        /// <summary>
        /// AlarmIDs is sent as a plain long array ahead of the Treated flag, and the response
        /// carries only an ExecutionResult, the type Check reads errors and warnings from.
        /// </summary>
        [MessageBodyMember(Namespace="http://transics.org",Order=2)][XmlElement(IsNullable=true)]public bool? Treated;
    }

    [MessageContract(WrapperName="Update_AlarmMessages_TreatedResponse",WrapperNamespace="http://transics.org",IsWrapped=true)]
    public class Update_AlarmMessages_TreatedResponse
    {
        [MessageBodyMember(Namespace="http://transics.org",Order=0)]public ExecutionResult Update_AlarmMessages_TreatedResult;
    }

    [MessageContract(WrapperName="Get_Drivers_V3",WrapperNamespace="http://transics.org",IsWrapped=true)]
    public class Get_Drivers_V3Request
    {
        [MessageBodyMember(Namespace="http://transics.org",Order=0)]public Login Login;
        [MessageBodyMember(Namespace="http://transics.org",Order=1)]public PersonSelection DriverSelection;
        /// <summary>
        /// Follows the trailer request's pattern, with the selection member named DriverSelection
        /// even though its type is PersonSelection.
        /// </summary>
        [MessageBodyMember(Namespace="http://transics.org",Order=2)][XmlElement(IsNullable=true)]public bool? ExcludeInactiveDrivers;
    }

    [MessageContract(WrapperName="Get_Drivers_V3Response",WrapperNamespace="http://transics.org",IsWrapped=true)]
    public class Get_Drivers_V3Response
    {
        [MessageBodyMember(Namespace="http://transics.org",Order=0)]public GetPersonResult_V3 Get_Drivers_V3Result;
    }

    [MessageContract(WrapperName="Get_RefuelReport",WrapperNamespace="http://transics.org",IsWrapped=true)]
    public class Get_RefuelReportRequest
    {
        [MessageBodyMember(Namespace="http://transics.org",Order=0)]public Login Login;
        [MessageBodyMember(Namespace="http://transics.org",Order=1)]public RefuelReportSelection RefuelReportSelection;
        [MessageBodyMember(Namespace="http://transics.org",Order=2)]public int[] FuelTypes;
        /// <summary>
        /// FuelTypes sits at Order 2 as an int array, which moves the nullable flag to Order 3.
        /// </summary>
        [MessageBodyMember(Namespace="http://transics.org",Order=3)][XmlElement(IsNullable=true)]public bool? IncludePreviousRefuel;
    }

    [MessageContract(WrapperName="Get_RefuelReportResponse",WrapperNamespace="http://transics.org",IsWrapped=true)]
    public class Get_RefuelReportResponse
    {
        /// <summary>
        /// The response's wrapper name is the request's wrapper name with Response appended.
        /// </summary>
        [MessageBodyMember(Namespace="http://transics.org",Order=0)]public GetRefuelReport Get_RefuelReportResult;
    }
}
