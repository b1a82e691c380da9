/*
 * Reads a counted list of company lock records: a one-byte-typed count (Integer8) first, then a
 * list sized from that count, added only when the count is above zero. Parse rebuilds the member
 * set with just the count, parses the count through the base class, then adds the list and parses
 * it right after those bytes, and returns the total bytes consumed. Any exception resets the
 * members to a fresh count and an empty list and is rethrown as a ListParseException.
 */
using System;
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuCompanyLocksData : ElementaryDynamicStruct<VuCompanyLocksData.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            NoOfLocks, VuCompanyLocksRecords
        }


        /// <summary>
        /// Passes 0 to the base constructor; the list's size comes later, from the count read in
        /// Parse.
        /// </summary>
        public VuCompanyLocksData()
            : base(0)
        {
        }

        /// <summary>
        /// Das ist die Länge der Struktur.
        /// </summary>
        public override Int32 MaxPossibleDataStructureSize
        {
            get
            {
                // A throwaway list built with size 0 supplies the list's maximum size, added to
                // the count field's size.
                var vuCompanyLocksRecordListTemporary = new VuCompanyLocksRecordList(0);

                return this.StaticPartDataStructureSize + vuCompanyLocksRecordListTemporary.MaxPossibleDataStructureSize;
            }
        }

        /// <summary>
        /// Die Minimale Länge der Struktur (ohne Struktur-Header)
        /// </summary>
        public override Int32 MinPossibleDataStructureSize
        {
            get
            {
                // Unlike the card-record container, the minimum also adds the minimum size of an
                // empty list to the count field's size.
                return this.StaticPartDataStructureSize + new VuCompanyLocksRecordList(0).MinPossibleDataStructureSize;
            }
        }

        public override void CreateStructureMembers(Int32 targetSizeOfStructure)
        {
            Clear();
            // Only the count member is created; Parse adds the list member after reading the
            // count.
            Add(StructureContent.NoOfLocks, new Integer8());
        }

        public Integer8 NoOfLocks
        {
            get
            {
                return (Integer8) this[StructureContent.NoOfLocks];
            }
        }

        public VuCompanyLocksRecordList VuCompanyLocksRecords
        {
            get
            {
                // Returns null before Parse, or after a successful Parse with a count of zero.
                // After a failed Parse it returns the empty list added in the catch block.
                if (!ContainsKey(StructureContent.VuCompanyLocksRecords))
                {
                    return null;
                }

                return (VuCompanyLocksRecordList)this[StructureContent.VuCompanyLocksRecords];
            }
        }




        public override Int32 Parse(ref Byte[] data, Int32 startPosition)
        {
            // A fresh member set drops any list from an earlier Parse before the count is read
            // again.
            CreateStructureMembers(0);
            var bytesParsed = 0;

            try
            {
                bytesParsed += this.ParseStaticPartOfStructure(ref data, startPosition);

                if ((Int32)this.NoOfLocks > 0)
                {
                    // A new record instance is built only to read one record's size. For example,
                    // a count of 2 sizes the list at twice that DataStructureSize.
                    var vuCompanyLocksRecordCollectionSize = (Int32)this.NoOfLocks * new VuCompanyLocksRecord().DataStructureSize;
                    Add(StructureContent.VuCompanyLocksRecords, new VuCompanyLocksRecordList(vuCompanyLocksRecordCollectionSize));
                    bytesParsed += this.VuCompanyLocksRecords.Parse(ref data, startPosition + bytesParsed);
                }
            }
            catch (System.Exception exception)
            {
                // Resetting to a count plus an empty list keeps both getters usable after a
                // failure.
                Clear();
                Add(StructureContent.NoOfLocks, new Integer8());
                Add(StructureContent.VuCompanyLocksRecords, new VuCompanyLocksRecordList(0));
                throw new ListParseException(exception);
            }

            return bytesParsed;
        }

        private Int32 ParseStaticPartOfStructure(ref Byte[] data, Int32 startPosition)
        {
            // The expected size is set to the count field's size just before base.Parse, so the
            // base call is told to expect only the static part and not the list.
            this._expectedCollectionSizeInByte = StaticPartDataStructureSize;
            return base.Parse(ref data, startPosition);
        }



        private Int32 StaticPartDataStructureSize
        {
            get
            {
                // The static part is the count field alone, so this reads that member's size and
                // needs the count member to exist.
                return this.NoOfLocks.DataStructureSize;
            }
        }
    }
}
