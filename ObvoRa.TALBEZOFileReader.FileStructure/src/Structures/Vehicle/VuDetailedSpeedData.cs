/*
 * Reads a counted list of detailed speed blocks: an Integer16 count comes first, then a
 * VuDetailedSpeedBlockList, but only when that count is above zero. Parse resets the members to
 * the count alone and parses just the count's bytes through the base class. It then adds the list
 * and parses it directly after those bytes. If any step throws, the object is reset to a zero
 * count with an empty list, and the error is rethrown as ListParseException.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    using System;

    using ObvoRa.TALBEZOFileReader.Exceptions;
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    public class VuDetailedSpeedData : ElementaryDynamicStruct<VuDetailedSpeedData.StructureContent, IElementaryData>
    {
        #region Constructor

        public VuDetailedSpeedData()
            : base(0)
        {
        }

        #endregion

        #region Overrides of ElementaryDynamicStruct<StructureContent>

        /// <summary>
        /// The upper bound is the count field plus the maximum the list type reports for itself,
        /// which is read from a list built with size 0 only for this query.
        /// </summary>
        public override int MaxPossibleDataStructureSize { get { return this.StaticPartDataStructureSize + new VuDetailedSpeedBlockList(0).MaxPossibleDataStructureSize; } }

        public override int MinPossibleDataStructureSize { get { return this.StaticPartDataStructureSize; } }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            this.Clear();
            this.Add(StructureContent.NoOfSpeedBlocks, new Integer16());
        }

        #endregion

        #region properties

        public Integer16 NoOfSpeedBlocks { get { return (Integer16)this[StructureContent.NoOfSpeedBlocks]; } }

        /// <summary>
        /// Null after a parse that read a count of zero or less, because the list key is never
        /// added then; after a failed parse it is an empty list instead.
        /// </summary>
        public VuDetailedSpeedBlockList VuDetailedSpeedBlocks { get { return this.ContainsKey(StructureContent.VuDetailedSpeedBlocks) ? (VuDetailedSpeedBlockList)this[StructureContent.VuDetailedSpeedBlocks] : null; } }

        #endregion

        public override int Parse(ref byte[] data, int startPosition)
        {
            this.CreateStructureMembers(0);

            var parsedSize = 0;
            try
            {
                parsedSize += this.ParseStaticPartOfStructure(ref data, startPosition);

                if ((int)this.NoOfSpeedBlocks > 0)
                {
                    // dynamic
                    var headerSize = (int)this.NoOfSpeedBlocks * new VuDetailedSpeedBlock().DataStructureSize;
                    // The list gets its expected byte length up front. A count of 3 gives three
                    // times one VuDetailedSpeedBlock's DataStructureSize, and reading starts at
                    // startPosition plus the count bytes already consumed.
                    this.Add(StructureContent.VuDetailedSpeedBlocks, new VuDetailedSpeedBlockList(headerSize));
                    parsedSize += this.VuDetailedSpeedBlocks.Parse(ref data, startPosition + parsedSize);
                }
            }
            catch (Exception e)
            {
                // Restoring both keys before rethrowing gives callers a uniform empty result
                // rather than a partly filled one.
                this.Clear();
                this.Add(StructureContent.NoOfSpeedBlocks, new Integer16());
                this.Add(StructureContent.VuDetailedSpeedBlocks, new VuDetailedSpeedBlockList(0));
                throw new ListParseException(e);
            }

            return parsedSize;
        }

        private int ParseStaticPartOfStructure(ref byte[] data, int startPosition)
        {
            // Narrows the base parse to the count field only, so the base class does not try to
            // read the variable-length list.
            this._expectedCollectionSizeInByte = this.StaticPartDataStructureSize;
            return base.Parse(ref data, startPosition);
        }

        private int StaticPartDataStructureSize { get { return this.NoOfSpeedBlocks.DataStructureSize; } }

        public enum StructureContent
        {
            /// <summary>
            /// Number of detailed speed blocks 
            /// </summary>
            NoOfSpeedBlocks,

            /// <summary>
            /// Blocks of detailed speed
            /// </summary>
            VuDetailedSpeedBlocks
        }
    }
}
