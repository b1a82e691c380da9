/*
 * Describes one file to read: its FID and byte length, whether to request a hash and how many hash
 * bytes, and whether SaveInTALBEZO tags its records as second generation.
 */
namespace SCReader.Structures
{
    public class DriverCardFileInfo
    {
        public DriverCardFileInfo(FIDs fileId, int fileLen, bool useHash, byte hashSize, bool isSecondGen = false)
        {
            FileId = fileId;
            FileLen = fileLen;
            UseHash = useHash;
            HashSize = hashSize;
            IsSecondGen = isSecondGen;
        }

        public FIDs FileId { get; set; }
        public int FileLen { get; set; }
        public bool UseHash { get; set; }
        public byte HashSize { get; set; }
        public bool IsSecondGen { get; set; }
    }
}
