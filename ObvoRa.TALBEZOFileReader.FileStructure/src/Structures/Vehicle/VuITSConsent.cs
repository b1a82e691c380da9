using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// VuITSConsent data struct (TREP 52).
    /// </summary>
    public class VuITSConsent : ElementaryStaticStruct<VuITSConsent.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Content of this struct.
        /// </summary>
        public enum StructureContent
        {
            /// <summary>
            /// The key order defines the byte order in which the members are read from the record.
            /// </summary>
            CardNumberAndGen = 0,
            Consent = 1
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

            // The card number is read before the consent value. Swapping these two Adds would
            // shift every byte the reader takes.
            Add(StructureContent.CardNumberAndGen, new FullCardNumberAndGeneration());
            Add(StructureContent.Consent, new Integer8());
        }
        /// <summary>
        /// StructureContent.CardNumberAndGen (FullCardNumberAndGeneration).
        /// </summary>
        public FullCardNumberAndGeneration CardNumberAndGen
        {
            // The cast must match the type of the member added under this key, or the getter
            // throws InvalidCastException at run time.
            get { return (FullCardNumberAndGeneration)this[StructureContent.CardNumberAndGen]; }
        }
        /// <summary>
        /// StructureContent.Consent (Integer8).
        /// </summary>
        public Integer8 Consent 
        {
            // The getter casts the member stored under Consent. It holds whatever object
            // CreateStructureMembers added for that key.
            get { return (Integer8)this[StructureContent.Consent]; }
        }
    }
}
