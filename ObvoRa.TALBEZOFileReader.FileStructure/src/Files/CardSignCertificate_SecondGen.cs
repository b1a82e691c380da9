/*
 * Describes an elementary file whose content is kept unparsed in a RawDataStruct and marked as
 * second generation.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class CardSignCertificate_SecondGen
        : ElementaryFile<RawDataStruct>
    {
        public override int FileIdentifier
        {
            get
            {
                // The unchecked cast to short wraps 0xC101 (49409) to -16127, and that negative
                // value, widened back to int, is what this property returns.
                return unchecked((short)0xC101);
            }
        }

        public override int FileType
        {
            get
            {
                return (int)Enums.GenType.SecondGeneration;
            }
        }
    }
}
