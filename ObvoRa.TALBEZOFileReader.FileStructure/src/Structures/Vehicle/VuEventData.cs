/*
 * Reads a counted list of VU events: an Integer8 count, followed by a VuEventRecordList when the
 * count is above zero. Parse resets the members to the count alone and parses it through the base
 * class, with the expected size narrowed to the count field. It then adds the list, sized as the
 * count times one VuEventRecord's byte size, and parses it right after the count. Exceptions from
 * either step propagate unchanged and leave any members already added in place.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    /// <summary>
    /// Implemented to Release 1 Eval. according DDD
    /// </summary>
    public class VuEventData : ElementaryDynamicStruct<VuEventData.StructureContent, IElementaryData>
    {
        #region Constructor

        public VuEventData()
            : base(0)
        {
        }

        #endregion

        #region Overrides of ElementaryDynamicStruct<StructureContent>

        public override int MaxPossibleDataStructureSize { get { return this.StaticPartDataStructureSize + new VuEventRecordList(0).MaxPossibleDataStructureSize; } }

        public override int MinPossibleDataStructureSize { get { return this.StaticPartDataStructureSize; } }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            this.Clear();
            this.Add(StructureContent.NoOfVuEvents, new Integer8());
        }

        #endregion

        #region properties

        public Integer8 NoOfVuEvents { get { return (Integer8)this[StructureContent.NoOfVuEvents]; } }

        /// <summary>
        /// Returns null unless the last parse read a count above zero, since only that path adds
        /// the list key.
        /// </summary>
        public VuEventRecordList VuEventRecords { get { return this.ContainsKey(StructureContent.VuEventRecords) ? (VuEventRecordList)this[StructureContent.VuEventRecords] : null; } }

        #endregion

        public override int Parse(ref byte[] data, int startPosition)
        {
            this.CreateStructureMembers(0);

            var parsedSize = 0;

            parsedSize += this.ParseStaticPartOfStructure(ref data, startPosition);

            if ((int)this.NoOfVuEvents > 0)
            {
                // create dynamic
                var headerSize = (int)this.NoOfVuEvents * new VuEventRecord().DataStructureSize;
                // A count of 2 makes the list expect two VuEventRecord sizes and start reading
                // right after the count bytes.
                this.Add(StructureContent.VuEventRecords, new VuEventRecordList(headerSize));
                parsedSize += this.VuEventRecords.Parse(ref data, startPosition + parsedSize);
            }

            return parsedSize;
        }

        private int ParseStaticPartOfStructure(ref byte[] data, int startPosition)
        {
            // This must run after CreateStructureMembers, because StaticPartDataStructureSize
            // reads the size of the NoOfVuEvents member.
            this._expectedCollectionSizeInByte = this.StaticPartDataStructureSize;
            return base.Parse(ref data, startPosition);
        }

        private int StaticPartDataStructureSize { get { return this.NoOfVuEvents.DataStructureSize; } }

        public enum StructureContent
        {
            NoOfVuEvents,
            VuEventRecords
        }
    }
}
