/*
 * Lays out a two-member structure: a detailed-speed data block followed by a signature member.
 * CreateStructureMembers clears the member set, adds the speed block, and then builds the
 * Signature member from that block as read back through its property, so the block must be added
 * first.
 */
using System.Collections.Generic;

using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Files;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// DetailedSpeed.DDD
    /// </summary>
    public class DataDetailedSpeedStruct : ElementaryStaticStruct<DataDetailedSpeedStruct.StructureContent, IElementaryData>
    {
        public enum StructureContent { VuDetailedSpeedData, Signature }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();

            Add(StructureContent.VuDetailedSpeedData, new VuDetailedSpeedData());

            // The signature list holds only the speed block and never the signature member itself.
            Add(StructureContent.Signature, new CollectionSignature(new List<IElementaryData>
                                                                        {
                                                                            VuDetailedSpeedData
                                                                        }));
        }

        public VuDetailedSpeedData VuDetailedSpeedData
        {
            get { return (VuDetailedSpeedData)this[StructureContent.VuDetailedSpeedData]; }
        }

        public CollectionSignature Signature
        {
            get { return (CollectionSignature)this[StructureContent.Signature]; }
        }
    }
}
