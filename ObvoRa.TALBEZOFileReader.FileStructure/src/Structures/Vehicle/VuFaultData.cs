/*
 * Reads a counted list of VU faults: an Integer8 count, then a VuFaultRecordList when that count
 * is above zero. Parse first resets the members to the count and parses only the count's bytes
 * through the base class. It then sizes the list as the count times one VuFaultRecord's byte size
 * and parses it right after the count. Any exception leaves the object with a zero count and an
 * empty list, and is rethrown wrapped in ListParseException.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    using System;

    using ObvoRa.TALBEZOFileReader.Exceptions;
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    public class VuFaultData : ElementaryDynamicStruct<VuFaultData.StructureContent, IElementaryData>
    {
        #region Constructor

        public VuFaultData()
            : base(0)
        {
        }

        #endregion

        #region Overrides of ElementaryDynamicStruct<StructureContent>

        /// <summary>
        /// The maximum adds the count field to the list type's own maximum, which is taken from a
        /// list built with size 0 only for this query.
        /// </summary>
        public override int MaxPossibleDataStructureSize { get { return this.StaticPartDataStructureSize + new VuFaultRecordList(0).MaxPossibleDataStructureSize; } }

        public override int MinPossibleDataStructureSize { get { return this.StaticPartDataStructureSize; } }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            this.Clear();
            this.Add(StructureContent.NoOfVuFaults, new Integer8());
        }

        #endregion

        #region properties

        public Integer8 NoOfVuFaults { get { return (Integer8)this[StructureContent.NoOfVuFaults]; } }

        /// <summary>
        /// Null after a parse that read a count of zero or less; after a failed parse it is an
        /// empty list.
        /// </summary>
        public VuFaultRecordList VuFaultRecords { get { return this.ContainsKey(StructureContent.VuFaultRecords) ? (VuFaultRecordList)this[StructureContent.VuFaultRecords] : null; } }

        #endregion

        public override int Parse(ref byte[] data, int startPosition)
        {
            this.CreateStructureMembers(0);

            var parsedSize = 0;
            try
            {
                parsedSize += this.ParseStaticPartOfStructure(ref data, startPosition);

                if ((int)this.NoOfVuFaults > 0)
                {
                    // dynamic
                    var headerSize = (int)this.NoOfVuFaults * new VuFaultRecord().DataStructureSize;
                    // A count of 4 gives a list expecting four VuFaultRecord sizes, read from just
                    // past the count bytes.
                    this.Add(StructureContent.VuFaultRecords, new VuFaultRecordList(headerSize));
                    parsedSize += this.VuFaultRecords.Parse(ref data, startPosition + parsedSize);
                }
            }
            catch (Exception e)
            {
                // Both members are rebuilt before rethrowing so that readers of NoOfVuFaults and
                // VuFaultRecords find entries rather than a half-parsed state; the caught
                // exception is handed to ListParseException.
                this.Clear();
                this.Add(StructureContent.NoOfVuFaults, new Integer8());
                this.Add(StructureContent.VuFaultRecords, new VuFaultRecordList(0));
                throw new ListParseException(e);
            }

            return parsedSize;
        }

        private int ParseStaticPartOfStructure(ref byte[] data, int startPosition)
        {
            // Limits the base parse to the count alone. This must follow CreateStructureMembers,
            // since the size comes from the NoOfVuFaults member.
            this._expectedCollectionSizeInByte = this.StaticPartDataStructureSize;
            return base.Parse(ref data, startPosition);
        }

        private int StaticPartDataStructureSize { get { return this.NoOfVuFaults.DataStructureSize; } }

        public enum StructureContent
        {
            /// <summary>
            /// Number of VU Faults 
            /// </summary>
            NoOfVuFaults,

            /// <summary>
            /// Blocks of VU fault entries
            /// </summary>
            VuFaultRecords
        }
    }
}
