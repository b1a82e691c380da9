using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// VuVdoAdditionalDataBlock data struct (RecEpf 32).
    /// </summary>
    public class VuVdoAdditionalDataBlock : ElementaryStaticStruct<VuVdoAdditionalDataBlock.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Content of this struct.
        /// </summary>
        public enum StructureContent
        {
            /// <summary>
            /// The whole block is held as one opaque raw member. No field structure is exposed.
            /// </summary>
            BlockData = 0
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

            // The block is a fixed 58 bytes. VuVdoAdditionalDataBlockData multiplies this size by
            // its block count to find the list length, so changing 58 changes how many bytes that
            // parser consumes.
            Add(StructureContent.BlockData, new RawData(58));
        }
    }
}
