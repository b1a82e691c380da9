using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// VuPlaceDailyWorkPeriodRecordSecondGen data struct (TREP 22).
    /// </summary>
    public class VuPlaceDailyWorkPeriodRecordSecondGen : ElementaryStaticStruct<VuPlaceDailyWorkPeriodRecordSecondGen.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Content of this struct.
        /// </summary>
        public enum StructureContent
        {
            /// <summary>
            /// Both members are fixed size, so the record size is the card number size plus the
            /// place record size.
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

            // The card number precedes the place record in the byte stream.
            Add(StructureContent.FullCardNumber, new FullCardNumberAndGeneration());
            // This uses the first version of the second-generation place record. The SecondVer
            // class differs only in the place record type added here.
            Add(StructureContent.PlaceRecord, new PlaceRecordSecondGen());
        }
        /// <summary>
        /// StructureContent.FullCardNumber (FullCardNumberAndGeneration).
        /// </summary>
        public FullCardNumberAndGeneration FullCardNumber
        {
            get { return (FullCardNumberAndGeneration)this[StructureContent.FullCardNumber]; }
        }
        /// <summary>
        /// StructureContent.PlaceRecord (PlaceRecordSecondGen).
        /// </summary>
        public PlaceRecordSecondGen PlaceRecord
        {
            get { return (PlaceRecordSecondGen)this[StructureContent.PlaceRecord]; }
        }
    }
}
