using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// VuTimeAdjustmentGNSSRecord data struct (TREP 36).
    /// </summary>
    public class VuTimeAdjustmentGNSSRecord : ElementaryStaticStruct<VuTimeAdjustmentGNSSRecord.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Content of this struct.
        /// </summary>
        public enum StructureContent
        {
            /// <summary>
            /// Only the old and new time are held. No workshop data is recorded here, unlike
            /// VuTimeAdjustmentRecordSecondGen.
            /// </summary>
            OldTimeValue = 0,
            NewTimeValue = 1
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

            // The old time must be read before the new time. Swapping these lines would invert the
            // adjustment direction reported to callers.
            Add(StructureContent.OldTimeValue, new TimeReal());
            Add(StructureContent.NewTimeValue, new TimeReal());
        }
        /// <summary>
        /// StructureContent.OldTimeValue.
        /// </summary>
        public TimeReal OldTimeValue
        {
            get { return (TimeReal)this[StructureContent.OldTimeValue]; }
        }
        /// <summary>
        /// StructureContent.NewTimeValue.
        /// </summary>
        public TimeReal NewTimeValue
        {
            get { return (TimeReal)this[StructureContent.NewTimeValue]; }
        }
    }
}
