/*
 * Holds one progress snapshot: the file being read, its size, and the bytes read so far.
 */
namespace SCReader.Structures
{
    public class DetailedReadProgressInfo
    {
        /// <summary>
        /// FID
        /// </summary>
        public FIDs CurrentlyReadFile { get; set; }
        public int FileSizeInBytes { get; set; }
        public int AlreadyReadBytes { get; set; }
      
    }
}
