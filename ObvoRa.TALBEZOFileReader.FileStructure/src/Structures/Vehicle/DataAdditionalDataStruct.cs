/*
 * Defines a fixed two-member layout keyed by StructureContent: 16 bytes kept as raw data, then an
 * additional-data block, both created fresh in CreateStructureMembers.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    using DataTypes;
    using Elementary;
    using Interfaces;

    /// <summary>
    /// Not described in specification
    /// </summary>
    public class DataAdditionalDataStruct : ElementaryStaticStruct<DataAdditionalDataStruct.StructureContent, IElementaryData>
    {
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Emptying the members first lets a second call rebuild the layout instead of adding
            // to it.
            this.Clear();
            this.Add(StructureContent.VuVdoAdditionalDataHeader, new RawData(16));
            this.Add(StructureContent.VuVdoAdditionalDataBlockData, new VuVdoAdditionalDataBlockData());
        }

        public enum StructureContent
        {
            VuVdoAdditionalDataHeader,
            VuVdoAdditionalDataBlockData
        }
    }
}
