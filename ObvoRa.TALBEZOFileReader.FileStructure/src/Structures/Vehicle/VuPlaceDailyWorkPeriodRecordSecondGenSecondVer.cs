using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// VuPlaceDailyWorkPeriodRecordSecondGenSecondVer data struct (TREP 22).
    /// </summary>
    public class VuPlaceDailyWorkPeriodRecordSecondGenSecondVer : ElementaryStaticStruct<VuPlaceDailyWorkPeriodRecordSecondGenSecondVer.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Content of this struct.
        /// </summary>
        public enum StructureContent
        {
            /// <summary>
            /// The layout is the same as VuPlaceDailyWorkPeriodRecordSecondGen. Only the type of
            /// PlaceRecord differs.
            /// </summary>
            FullCardNumber = 0,
            PlaceRecord = 1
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

            // The card number is read first, then the place record.
            Add(StructureContent.FullCardNumber, new FullCardNumberAndGeneration());
            // This uses PlaceRecordSecondGenSecondVer. Its size decides where the next record in a
            // list starts, so it must match the record version in the data.
            Add(StructureContent.PlaceRecord, new PlaceRecordSecondGenSecondVer());
        }
        /// <summary>
        /// StructureContent.FullCardNumber (FullCardNumberAndGeneration).
        /// </summary>
        public FullCardNumberAndGeneration FullCardNumber
        {
            get { return (FullCardNumberAndGeneration)this[StructureContent.FullCardNumber]; }
        }
        /// <summary>
        /// StructureContent.PlaceRecord (PlaceRecordSecondGenSecondVer).
        /// </summary>
        public PlaceRecordSecondGenSecondVer PlaceRecord
        {
            get { return (PlaceRecordSecondGenSecondVer)this[StructureContent.PlaceRecord]; }
        }
    }
}
