/*
 * Maps the runtime type of a parsed elementary file object to a localized, human-readable
 * description through a static lookup table, falling back to an "unknown" text for any type not
 * listed. The table is built once from resource strings, and Description is the only entry point;
 * VerifyReportToSignatureInfoConverter calls it to name signature blocks. Every generation of a
 * vehicle file kind shares one description. Second-generation driver card types get the
 * first-generation text with the DriverFileSecondGen suffix appended, so users can tell the
 * generations apart.
 */
using System;
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.FileStructure.Files;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Converters.CardReading
{
    public static class ElementaryFileToDescriptionConverter
    {
        /// <summary>
        /// Keys are exact types: lookup uses Type equality, so a subclass of a listed type is not
        /// matched and gets the unknown text. The resource strings are read once, when the class is
        /// first initialized, so the descriptions keep whatever UI culture was active at that
        /// moment, even if the culture changes later. Each type may appear only once: a duplicate
        /// key makes the collection initializer's Add throw, and that surfaces as a
        /// TypeInitializationException on first use of the class.
        /// </summary>
        private static readonly Dictionary<Type, string> TypeToResourceString = new Dictionary<Type, string>
        {
            { typeof(Application_Identification), Resources.ElementaryFile_Application_Identification },
            { typeof(Identification), Resources.ElementaryFile_Identification },
            { typeof(Card_Download), Resources.ElementaryFile_Card_Download },
            { typeof(Driving_Licence_Info), Resources.ElementaryFile_Driving_Licence_Info },
            { typeof(Events_Data), Resources.ElementaryFile_Events_Data },
            { typeof(Faults_Data), Resources.ElementaryFile_Faults_Data },
            { typeof(Driver_Activity_Data), Resources.ElementaryFile_Driver_Activity_Data },
            { typeof(Vehicles_Used), Resources.ElementaryFile_Vehicles_Used },
            { typeof(Places), Resources.ElementaryFile_Places },
            { typeof(Current_Usage), Resources.ElementaryFile_Current_Usage },
            { typeof(Control_Activity_Data), Resources.ElementaryFile_Control_Activity_Data },
            { typeof(Specific_Conditions), Resources.ElementaryFile_Specific_Conditions },

            { typeof(TALBEZOFileReader.FileStructure.Files.Vehicle.DataActivities), Resources.ElementaryFile_DataActivities },
            { typeof(TALBEZOFileReader.FileStructure.Files.Vehicle.DataDetailedSpeed), Resources.ElementaryFile_DataDetailedSpeed },
            { typeof(TALBEZOFileReader.FileStructure.Files.Vehicle.DataEventsAndFaults), Resources.ElementaryFile_DataEventsAndFaults },
            { typeof(TALBEZOFileReader.FileStructure.Files.Vehicle.DataOverview), Resources.ElementaryFile_DataOverview },
            { typeof(TALBEZOFileReader.FileStructure.Files.Vehicle.DataTechnicalData), Resources.ElementaryFile_DataTechnicalData },
            //SECOND GEN
            { typeof(TALBEZOFileReader.FileStructure.Files.Vehicle.DataActivitiesSecondGen), Resources.ElementaryFile_DataActivities },
            { typeof(TALBEZOFileReader.FileStructure.Files.Vehicle.DataDetailedSpeedSecondGen), Resources.ElementaryFile_DataDetailedSpeed },
            { typeof(TALBEZOFileReader.FileStructure.Files.Vehicle.DataEventsAndFaultsSecondGen), Resources.ElementaryFile_DataEventsAndFaults },
            { typeof(TALBEZOFileReader.FileStructure.Files.Vehicle.DataOverviewSecondGen), Resources.ElementaryFile_DataOverview },
            { typeof(TALBEZOFileReader.FileStructure.Files.Vehicle.DataTechnicalDataSecondGen), Resources.ElementaryFile_DataTechnicalData },
            //SECOND GEN2
            { typeof(TALBEZOFileReader.FileStructure.Files.Vehicle.DataActivitiesSecondGenSecondVer), Resources.ElementaryFile_DataActivities },
            { typeof(TALBEZOFileReader.FileStructure.Files.Vehicle.DataEventsAndFaultsSecondGenSecondVer), Resources.ElementaryFile_DataEventsAndFaults },
            { typeof(TALBEZOFileReader.FileStructure.Files.Vehicle.DataOverviewSecondGenSecondVer), Resources.ElementaryFile_DataOverview },
            { typeof(TALBEZOFileReader.FileStructure.Files.Vehicle.DataTechnicalDataSecondGenSecondVer), Resources.ElementaryFile_DataTechnicalData },

            //SECOND GEN Driver
            { typeof(Application_Identification_SecondGen), Resources.ElementaryFile_Application_Identification + Resources.DriverFileSecondGen },
            { typeof(Identification_SecondGen), Resources.ElementaryFile_Identification + Resources.DriverFileSecondGen },
            { typeof(Card_Download_SecondGen), Resources.ElementaryFile_Card_Download + Resources.DriverFileSecondGen },
            { typeof(Driving_Licence_Info_SecondGen), Resources.ElementaryFile_Driving_Licence_Info + Resources.DriverFileSecondGen },
            { typeof(Events_Data_SecondGen), Resources.ElementaryFile_Events_Data + Resources.DriverFileSecondGen },
            { typeof(Faults_Data_SecondGen), Resources.ElementaryFile_Faults_Data + Resources.DriverFileSecondGen },
            { typeof(Driver_Activity_Data_SecondGen), Resources.ElementaryFile_Driver_Activity_Data + Resources.DriverFileSecondGen },
            { typeof(Vehicles_Used_SecondGen), Resources.ElementaryFile_Vehicles_Used + Resources.DriverFileSecondGen },
            { typeof(Places_SecondGen), Resources.ElementaryFile_Places + Resources.DriverFileSecondGen },
            { typeof(Current_Usage_SecondGen), Resources.ElementaryFile_Current_Usage + Resources.DriverFileSecondGen },
            { typeof(Control_Activity_Data_SecondGen), Resources.ElementaryFile_Control_Activity_Data + Resources.DriverFileSecondGen },
            { typeof(Specific_Conditions_SecondGen), Resources.ElementaryFile_Specific_Conditions + Resources.DriverFileSecondGen },
            { typeof(GNSS_Places), Resources.ElementaryFile_GNSS_Places + Resources.DriverFileSecondGen  },
            { typeof(VehicleUnits_Used), Resources.ElementaryFile_VehicleUnits_USed + Resources.DriverFileSecondGen }

        };

        /// <summary>
        /// Returns the table entry for the exact type, or Resources.ElementaryFile_Unknown when the
        /// type is absent. For example, typeof(Places) yields the Places text, and
        /// typeof(Places_SecondGen) yields that same text followed by the DriverFileSecondGen
        /// suffix. A null type goes straight to Dictionary.TryGetValue, which throws
        /// ArgumentNullException.
        /// </summary>
        public static string Description(this Type signatureBlockType)
        {
            // Despite its name, this receives the final description text, not a resource key.
            string resourceKey;
            return TypeToResourceString.TryGetValue(signatureBlockType, out resourceKey) ? 
                resourceKey : 
                Resources.ElementaryFile_Unknown;
        }
    }
}
