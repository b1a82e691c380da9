/*
 * Lays out a fixed structure of five event, fault, overspeeding and time-adjustment blocks
 * followed by a signature member. CreateStructureMembers empties the keyed member set, adds the
 * five blocks in enum order, and then builds the Signature member from those same five blocks
 * fetched through the typed properties. Each property returns the member stored under its key,
 * cast to the type added for it.
 */
using System.Collections.Generic;

using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Files;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// EventsFaults.DDD
    /// </summary>
    public class DataEventsAndFaultsStruct : ElementaryStaticStruct<DataEventsAndFaultsStruct.StructureContent, IElementaryData>
    {
        /// <summary>
        /// The enum order mirrors the Add order, and Signature is the last key.
        /// </summary>
        public enum StructureContent { VuFaultData, VuEventData, VuOverSpeedingControlData, VuOverSpeedingEventData, VuTimeAdjustmentData, Signature }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Reset first so that rebuilding does not stack a second set of members onto the
            // first.
            Clear();

            Add(StructureContent.VuFaultData, new VuFaultData());
            Add(StructureContent.VuEventData, new VuEventData());
            Add(StructureContent.VuOverSpeedingControlData, new VuOverSpeedingControlData());
            Add(StructureContent.VuOverSpeedingEventData, new VuOverSpeedingEventData());
            Add(StructureContent.VuTimeAdjustmentData, new VuTimeAdjustmentData());

            // The getters used here need the five members already stored, so this Add has to stay
            // after them; the list follows the same order as the data blocks.
            Add(StructureContent.Signature, new CollectionSignature(new List<IElementaryData>
                                                                        {
                                                                            VuFaultData,
                                                                            VuEventData,
                                                                            VuOverSpeedingControlData,
                                                                            VuOverSpeedingEventData,
                                                                            VuTimeAdjustmentData
                                                                        }));
        }

        /// <summary>
        /// Typed view of the member under its key; the cast matches the type constructed above.
        /// </summary>
        public VuFaultData VuFaultData
        {
            get { return (VuFaultData)this[StructureContent.VuFaultData]; }
        }

        public VuEventData VuEventData
        {
            get { return (VuEventData)this[StructureContent.VuEventData]; }
        }

        public VuOverSpeedingControlData VuOverSpeedingControlData
        {
            get { return (VuOverSpeedingControlData)this[StructureContent.VuOverSpeedingControlData]; }
        }

        public VuOverSpeedingEventData VuOverSpeedingEventData
        {
            get { return (VuOverSpeedingEventData)this[StructureContent.VuOverSpeedingEventData]; }
        }

        public VuTimeAdjustmentData VuTimeAdjustmentData
        {
            get { return (VuTimeAdjustmentData)this[StructureContent.VuTimeAdjustmentData]; }
        }

        public CollectionSignature Signature
        {
            get { return (CollectionSignature)this[StructureContent.Signature]; }
        }
    }
}
