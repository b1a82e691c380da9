/*
 * Wraps a single TimeReal as a one-member static structure, so it can be parsed and sized like the
 * other structures. The property returns that member directly because the value type is TimeReal.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    public class LastCardDownload : ElementaryStaticStruct<LastCardDownload.StructureContent, TimeReal>
    {
        #region Structure description
        public enum StructureContent
        {
            lastCardDownload,
        }
        #endregion

        #region Overridden Members

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.lastCardDownload, new TimeReal());
        }
        #endregion

        #region Properties

        public TimeReal lastCardDownload
        {
            get { return this[StructureContent.lastCardDownload]; }
        }
        #endregion
    }
}
