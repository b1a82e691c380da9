using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// VuVdoAdditionalSpeedBlockData data struct (RecEpf 32).
    /// </summary>
    public class VuVdoAdditionalSpeedBlockData : ElementaryDynamicStruct<VuVdoAdditionalSpeedBlockData.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Content of this struct.
        /// </summary>
        public enum StructureContent
        {
            /// <summary>
            /// NoOfSpeedBlocks is always present. The list key is added only during Parse when the
            /// count is above zero.
            /// </summary>
            NoOfSpeedBlocks = 0,
            VuVdoAdditionalSpeedBlocks = 1
        }
        /// <summary>
        /// Defines expected collection size in byte.
        /// </summary>
        public VuVdoAdditionalSpeedBlockData()
            : base(0)
        {
        }
        /// <summary>
        /// Gets the max possible expected size of this data structure.
        /// </summary>
        public override int MaxPossibleDataStructureSize
        {
            // Same scheme as VuVdoAdditionalDataBlockData: counter size plus the maximum of an
            // empty list.
            get { return StaticPartDataStructureSize + (new VuVdoAdditionalSpeedBlockList(0)).MaxPossibleDataStructureSize; }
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

            // Only the counter is created here. The speed block list depends on the parsed count.
            Add(StructureContent.NoOfSpeedBlocks, new Integer8());
        }
        /// <summary>
        /// StructureContent.NoOfSpeedBlocks (Integer8).
        /// </summary>
        public Integer8 NoOfSpeedBlocks 
        {
            get { return (Integer8)this[StructureContent.NoOfSpeedBlocks]; }
        }
        /// <summary>
        /// VU additional speed blocks (VuAdditionalSpeedBlock).
        /// </summary>
        public VuVdoAdditionalSpeedBlockList VuAdditionalSpeedBlocks 
        {
            get 
            {
                // Returns null when the count was zero, when Parse has not run, or when parsing
                // failed before the list was added.
                if (ContainsKey(StructureContent.VuVdoAdditionalSpeedBlocks) == false)
                    return null;
                return (VuVdoAdditionalSpeedBlockList)this[StructureContent.VuVdoAdditionalSpeedBlocks];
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
            // Rebuilding the members first drops any speed block list left by an earlier parse.
            CreateStructureMembers(0);
            int startPos = 0;
            try
            {
                // Parse static part
                startPos += ParseStaticPartOfStructure(ref data, startPosition);
                // With a count of zero, only the counter bytes are consumed.
                if ((int)NoOfSpeedBlocks > 0)
                {
                    // The byte length is the count times the fixed size of one
                    // VuVdoAdditionalSpeedBlock. This relies on every block having the same size.
                    int sizeOfCollection = (int)NoOfSpeedBlocks * (new VuVdoAdditionalSpeedBlock()).DataStructureSize;
                    Add(VuVdoAdditionalSpeedBlockData.StructureContent.VuVdoAdditionalSpeedBlocks, new VuVdoAdditionalSpeedBlockList(sizeOfCollection));
                    // The list is parsed right after the counter.
                    startPos += VuAdditionalSpeedBlocks.Parse(ref data, startPosition + startPos);
                }
            }
            catch (System.Exception)
            {
                // If this structure does not parse correctly try to avoid that chained parser crash.
                return data.Length;
            }

            // On success, this returns the counter bytes plus the list bytes. On any exception,
            // the catch above returns data.Length instead, so the caller treats the rest of the
            // buffer as consumed.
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
            // The expected size is restricted to the counter before base.Parse, so the base does
            // not try to read the speed blocks.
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
                // The static part consists only of the counter member.
                return
                    NoOfSpeedBlocks.DataStructureSize;
            }
        }
    }
}
