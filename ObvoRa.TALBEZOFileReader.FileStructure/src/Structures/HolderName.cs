/*
 * Pairs two Name structures, surname then first names, each carrying its own code page and text.
 * Because the value type is Name, the properties return members without casts. Callers get
 * readable text through each Name's Decoded property.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    public class HolderName : ElementaryStaticStruct<HolderName.StructureContent, Name>
    {
        #region Structure description
        public enum StructureContent
        {
            holderSurname,      // Name
            holderFirstNames,   // Name
        }
        #endregion

        #region Overridden Members

        /// <summary>
        /// Two separate Name instances are created, so the two fields are parsed independently.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.holderSurname, new Name());
            Add(StructureContent.holderFirstNames, new Name());
        }
        #endregion

        #region Properties

        public Name holderSurname
        {
            get { return this[StructureContent.holderSurname]; }
        }
        public Name holderFirstNames
        {
            get { return this[StructureContent.holderFirstNames]; }
        }
        #endregion
    }
}
