/*
 * Holds one specific condition entry: a time followed by a condition type, added in enum order.
 * Validity is judged from the time field alone.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class SpecificConditionRecord : Elementary.ElementaryStaticStruct<SpecificConditionRecord.StructureContent, Interfaces.IElementaryData>
    {
        public enum StructureContent
        {
            entryTime = 0,
            specificConditionType
        }

        /// <summary>
        /// specificConditionType plays no part here, so an entry with a valid entryTime counts as
        /// valid whatever its type value is.
        /// </summary>
        public bool IsValid
            => entryTime.IsValid;

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.entryTime,
                new DataTypes.TimeReal() as Interfaces.IElementaryData);
            Add(StructureContent.specificConditionType,
                new DataTypes.SpecificConditionType() as Interfaces.IElementaryData);
        }

        public DataTypes.TimeReal entryTime => ( this[StructureContent.entryTime] as DataTypes.TimeReal )!;

        public DataTypes.SpecificConditionType specificConditionType
            => ( this[StructureContent.specificConditionType] as DataTypes.SpecificConditionType )!;
    }
}
