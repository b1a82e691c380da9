/*
 * Holds the card slots status as a single one-octet string. Minimum and maximum sizes both return
 * DataStructureSize, which pins the structure to one fixed size.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class CardSlotsStatusRecord : ElementaryStruct<CardSlotsStatusRecord.StructureContent, IElementaryData>
    {
        public override int MaxPossibleDataStructureSize => DataStructureSize;
        public override int MinPossibleDataStructureSize => DataStructureSize;

        public enum StructureContent
        {
            CardSlotsStatus
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            // The single member is a one-octet OctetString, and targetSizeOfStructure is ignored.
            Add(StructureContent.CardSlotsStatus, new OctetString(1));  
        }

        public OctetString CardSlotsStatus => ( this[StructureContent.CardSlotsStatus] as OctetString )!;
    }
}
