/*
 * Binds the elementary file with identifier 0x0501 to a
 * DriverCardApplicationIdentificationSecondGen payload and marks it as a second-generation file.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class Application_Identification_SecondGen
        : ElementaryFile<DriverCardApplicationIdentificationSecondGen>
    {
        public override int FileIdentifier
        {
            get
            {
                return 0x0501;
            }
        }

        public override int FileType
        {
            get
            {
                // The enum member is cast to int because the base class declares FileType as int.
                return (int)Enums.GenType.SecondGeneration;
            }
        }
    }
}
