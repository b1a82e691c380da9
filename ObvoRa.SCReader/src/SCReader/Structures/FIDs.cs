/*
 * Names 16-bit file identifiers as ushort values, so a member can be cast to get the two bytes of
 * an identifier. The list is flat: the enum does not record which entries sit under MF or
 * DF_Tachograph. Several identifiers share the 0x05 high byte, so grouping comes only from the
 * comments and from the code that selects them.
 */
namespace SCReader.Structures
{
    public enum FIDs : ushort
    {
        MF                      = 0x3F00,
        DF_Tachograph           = 0x0500,
        EF_ICC                  = 0x0002,                           //Card
        EF_IC                   = 0x0005,

        // Application Identification
        EF_Application_Identification = 0x0501,

        // Card Certificates
        EF_Card_Certificate     = 0xC100,           // aka EF_Certificate
        EF_SignCertificate      = 0xC101,           // aka EF_Signatur Certificate
        EF_CA_Certificate       = 0xC108,
        EF_Link_Certificate     = 0xC109,

        // Identification
        EF_Identification       = 0x0520,
        EF_Card_Download        = 0x050E,
        EF_Driving_License_Info = 0x0521,

        // Driver Activity Data
        EF_Events_Data          = 0x0502,
        EF_Faults_Data          = 0x0503,
        EF_Driver_Activity_Data = 0x0504,
        EF_Vehicles_Used        = 0x0505,
        EF_Places               = 0x0506,
        EF_Current_Usage        = 0x0507,
        EF_Control_Activity_Data= 0x0508,

        EF_Specific_Conditions  = 0x0522,

        // Vehicle Unit Data
        EF_VehicleUnits_Used    = 0x0523,
        EF_GNSS_Places          = 0x0524
                                
    }
}
