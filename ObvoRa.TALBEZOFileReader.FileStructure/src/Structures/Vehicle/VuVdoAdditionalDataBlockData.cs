using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// VuVdoAdditionalDataBlockData data struct (RecEpf 32).
    /// </summary>
    public class VuVdoAdditionalDataBlockData : ElementaryDynamicStruct<VuVdoAdditionalDataBlockData.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Content of this struct.
        /// </summary>
        public enum StructureContent
        {
            /// <summary>
            /// NoOfBlocks is always present. The block list key is added only while parsing, and
            /// only when the count is above zero.
            /// </summary>
            NoOfBlocks = 0,
            VuVdoAdditionalBlocks = 1
        }
        /// <summary>
        /// Defines expected collection size in byte.
        /// </summary>
        public VuVdoAdditionalDataBlockData()
            : base(0)
        {
        }
        /// <summary>
        /// Gets the max possible expected size of this data structure.
        /// </summary>
        public override int MaxPossibleDataStructureSize
        {
            // The maximum is the counter size plus the largest list size. It is measured on a
            // throwaway list created with size 0.
            get { return StaticPartDataStructureSize + (new VuVdoAdditionalDataBlockList(0)).MaxPossibleDataStructureSize; }
        }
        /// <summary>
        /// Gets the min possible expected size of this data structure.
        /// </summary>
        public override int MinPossibleDataStructureSize { get { return StaticPartDataStructureSize; } }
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

            // Only the counter is created here. The list is built in Parse, once the count is
            // known.
            Add(StructureContent.NoOfBlocks, new Integer8());
        }
        /// <summary>
        /// StructureContent.NoOfBlocks (Integer8).
        /// </summary>
        public Integer8 NoOfBlocks 
        {
            get { return (Integer8)this[StructureContent.NoOfBlocks]; }
        }
        /// <summary>
        /// VU additional blocks (VuAdditionalBlocks).
        /// </summary>
        public VuVdoAdditionalDataBlockList VuAdditionalDataBlocks 
        {
            get 
            {
                // Returns null when no blocks were parsed, which means the count was zero or Parse
                // has not run. Callers must check for null.
                if (ContainsKey(StructureContent.VuVdoAdditionalBlocks) == false)
                    return null;
                return (VuVdoAdditionalDataBlockList)this[StructureContent.VuVdoAdditionalBlocks]; 
            }
        }
        /// <summary>
        /// Parsing of specific dynamic data structure, has to be done for any deviant structure.
        /// </summary>
        /// <param name="data">Byte array that holds the data to parse.</param>
        /// <param name="startPosition">Position in array where the data shall be parsed.</param>
        /// <returns>Amount of processed bytes during parsing.</returns>
        public override int Parse(ref byte[] data, int startPosition)
        {
            // Members are rebuilt on every Parse, so a reused instance does not keep a list from
            // an earlier parse.
            CreateStructureMembers(0);
            int startPos = 0;
            // Parse static part
            startPos += ParseStaticPartOfStructure(ref data, startPosition);
            // A count of zero adds no list and consumes only the counter bytes.
            if ((int)NoOfBlocks > 0)
            {
                // The list length is the count times the size of one block. For example, 3 blocks
                // of 58 bytes give 174 bytes.
                int sizeOfCollection = (int)NoOfBlocks * (new VuVdoAdditionalDataBlock()).DataStructureSize;
                Add(VuVdoAdditionalDataBlockData.StructureContent.VuVdoAdditionalBlocks, new VuVdoAdditionalDataBlockList(sizeOfCollection));
                // The list starts right after the counter. startPos already holds the bytes read
                // for the counter.
                startPos += VuAdditionalDataBlocks.Parse(ref data, startPosition + startPos);
            }

            return startPos;
        }
        /// <summary>
        /// Parsing of StaticPart.
        /// </summary>
        /// <param name="data">Byte array that holds the data to parse.</param>
        /// <param name="startPosition">Position in array where the data shall be parsed.</param>
        /// <returns>Amount of processed bytes during parsing.</returns>
        private int ParseStaticPartOfStructure(ref byte[] data, int startPosition)
        {
            // The expected size is limited to the counter before base.Parse, so the base reads
            // only the counter and not the blocks that follow.
            _expectedCollectionSizeInByte = StaticPartDataStructureSize;
            return base.Parse(ref data, startPosition);
        }
        /// <summary>
        /// Gets the StaticPartDataStructureSize.
        /// </summary>
        private int StaticPartDataStructureSize
        {
            get
            {
                // The static part is just the counter. Its size is therefore also
                // MinPossibleDataStructureSize.
                return
                    NoOfBlocks.DataStructureSize;
            }
        }
    }
}
