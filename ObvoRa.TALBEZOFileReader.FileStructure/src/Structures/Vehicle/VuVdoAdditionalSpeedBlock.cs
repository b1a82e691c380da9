using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// VuVdoAdditionalSpeedBlock data struct (RecEpf 32).
    /// </summary>
    public class VuVdoAdditionalSpeedBlock : ElementaryStaticStruct<VuVdoAdditionalSpeedBlock.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Content of this struct.
        /// </summary>
        public enum StructureContent
        {
            /// <summary>
            /// Members are read in this order: type, begin time, speeds.
            /// </summary>
            SpeedBlockType = 0,
            SpeedBlockBeginDate = 1,
            SpeedsPerBlock = 2
        }
        /// <summary>
        /// Add all members defined in StructureContent.
        /// </summary>
        /// <param name="targetSizeOfStructure">If not equal 0, the expected size of the structure to be generated.</param>
        /// <remarks>More elegant solution should be the overriding of the argumentless CreateStructureMembers with
        /// a call of CreateStructureMembers(0), but that cannot be done as the static part is lacking such a thing due
        /// to the complex creation. Solution would be the calling of StaticPart.CreateStructureMembers, which would make
        /// the StaticPart public.</remarks>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // First clear all members in case CreateStructureMembers is used does not have been set with correct
            // targetSizeOfStructure parameter
            this.Clear();

            // The speed block type comes first. Its value is not checked here.
            Add(StructureContent.SpeedBlockType, new AdditionalSpeedType());
            Add(StructureContent.SpeedBlockBeginDate, new TimeReal());
            // Speed is created with a fixed argument of 480, which sets the width of every block.
            // VuVdoAdditionalSpeedBlockData multiplies this block size by its count.
            Add(StructureContent.SpeedsPerBlock, new Speed(480));
        }
        /// <summary>
        /// StructureContent.SpeedBlockType (AdditionalSpeedType).
        /// </summary>
        public AdditionalSpeedType SpeedBlockType 
        {
            get { return (AdditionalSpeedType)this[StructureContent.SpeedBlockType]; }
        }
        /// <summary>
        /// StructureContent.SpeedBlockBeginDate (TimeReal).
        /// </summary>
        public TimeReal SpeedBlockBeginDate
        {
            get { return (TimeReal)this[StructureContent.SpeedBlockBeginDate]; }
        }
        /// <summary>
        /// StructureContent.SpeedsPerBlock (SpeedsPerBlock).
        /// </summary>
        public Speed SpeedsPerBlock
        {
            get { return (Speed)this[StructureContent.SpeedsPerBlock]; }
        }
    }
}
