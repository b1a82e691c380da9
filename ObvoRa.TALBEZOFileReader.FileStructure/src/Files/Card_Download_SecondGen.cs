/*
 * Maps elementary file 0x050E onto a LastCardDownload structure and marks it as a
 * second-generation file through the GenType enum value.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class Card_Download_SecondGen
        : ElementaryFile<LastCardDownload>
    {
        public override int FileIdentifier
        {
            get
            {
                return 0x050E;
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
