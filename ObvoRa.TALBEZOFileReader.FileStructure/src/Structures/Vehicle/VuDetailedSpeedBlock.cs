namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    /// <summary>
    /// Fixed-size record: a begin time followed by one speed value per second of a one-minute
    /// block. The field order below is the byte order in the file.
    /// </summary>
    public class VuDetailedSpeedBlock : ElementaryStaticStruct<VuDetailedSpeedBlock.StructureContent, IElementaryData>
    {
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.SpeedBlockBeginDate, new TimeReal());
            // Sixty entries, one per second of the minute that starts at SpeedBlockBeginDate.
            Add(StructureContent.SpeedsPerSecond, new Speed(60));
        }

        public TimeReal SpeedBlockBeginDate { get { return (TimeReal)this[StructureContent.SpeedBlockBeginDate]; } }
        public Speed SpeedsPerSecond { get { return (Speed)this[StructureContent.SpeedsPerSecond]; } }

        public enum StructureContent
        {
            /// <summary>
            ///  Speed data block begin date and time
            /// </summary>
            SpeedBlockBeginDate,

            /// <summary>
            /// If a block is incomplete (date changed), the remaining bytes are all set to 0xFF
            /// </summary>
            SpeedsPerSecond
        }
    } 

}
