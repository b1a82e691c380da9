/*
 * Describes a layout with a single member, an additional-speed block, stored under its
 * StructureContent key and reachable through a typed property.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    using Elementary;
    using Interfaces;
    
    /// <summary>
    /// Not described in specification
    /// </summary>
    public class DataAdditionalSpeedStruct :  ElementaryStaticStruct<DataAdditionalSpeedStruct.StructureContent, IElementaryData>
    {
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            this.Clear();
            this.Add(StructureContent.VuVdoAdditionalSpeedBlockData, new VuVdoAdditionalSpeedBlockData());
        }

        /// <summary>
        /// Looks up the member stored by CreateStructureMembers under the same key and casts it
        /// back to its concrete block type.
        /// </summary>
        public VuVdoAdditionalSpeedBlockData VuAdditionalSpeedData { get { return (VuVdoAdditionalSpeedBlockData)this[StructureContent.VuVdoAdditionalSpeedBlockData]; } }

        public enum StructureContent
        {
            VuVdoAdditionalSpeedBlockData
        }
    }
}
