/*
 * Holds the overspeed control state as three members: the last overspeed control time, the time of
 * the first overspeed since then, and a count of overspeeds since then. Each is read back through
 * a typed property.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    /// <summary>
    /// Implemented to Release 1 Eval. according DDD
    /// </summary>
    public class VuOverSpeedingControlData : ElementaryStaticStruct<VuOverSpeedingControlData.StructureContent, IElementaryData>
    {
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            this.Clear();
            this.Add(StructureContent.LastOverspeedControlTime, new TimeReal());
            this.Add(StructureContent.FirstOverspeedSince, new TimeReal());
            // The count is a plain Integer8, so callers get the raw number as stored.
            this.Add(StructureContent.NumberOfOverspeedSince, new Integer8());
        }

        /// <summary>
        /// Each cast assumes the type added above for the same key.
        /// </summary>
        public TimeReal LastOverspeedControlTime { get { return (TimeReal)this[StructureContent.LastOverspeedControlTime]; } }
        public TimeReal FirstOverspeedSince { get { return (TimeReal)this[StructureContent.FirstOverspeedSince]; } }
        public Integer8 NumberOfOverspeedSince { get { return (Integer8)this[StructureContent.NumberOfOverspeedSince]; } }

        public enum StructureContent
        {
            LastOverspeedControlTime,
            FirstOverspeedSince,
            NumberOfOverspeedSince
        }
    }
}
