namespace ObvoRa.DataModel.Containers.CardReading
{
    /// <summary>
    /// Records where a read file came from and where its copy was placed.
    /// </summary>
    public class CopyFileInfo
    {
        /// <summary>
        /// Source file path
        /// </summary>
        public string SourceFilePath { get; set; }
        /// <summary>
        /// Path of copied file
        /// </summary>
        public string CopiedFilePath { get; set; }
        /// <summary>
        /// True when the copy was placed in the store directory.
        /// </summary>
        public bool IsFileCopiedToStoreDirectory { get; set; }
    }
}
