/*
 * Reads a counted list of control activity records: a count field (Integer8) first, then a list
 * sized from that count, added only when the count is above zero. Parse rebuilds the member set
 * with just the count, has the base class parse the count's bytes, then adds the list and parses
 * it right after them, returning the total bytes consumed. Unlike the card and lock containers,
 * Parse catches nothing, so errors reach the caller unchanged.
 */
using System;
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuControlActivityData : ElementaryDynamicStruct<VuControlActivityData.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            NoOfControls, VuControlActivityRecords
        }


        /// <summary>
        /// Passes 0 to the base constructor; the list's size is only known after Parse reads the
        /// count.
        /// </summary>
        public VuControlActivityData()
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
                var vuControlActivityRecordListTemporary = new VuControlActivityRecordList(0);

                return this.StaticPartDataStructureSize + vuControlActivityRecordListTemporary.MaxPossibleDataStructureSize;
            }
        }

        /// <summary>
        /// Die Minimale Länge der Struktur (ohne Struktur-Header)
        /// </summary>
        public override Int32 MinPossibleDataStructureSize
        {
            get
            {
                // The minimum is the count field's size plus the minimum size of an empty list.
                return this.StaticPartDataStructureSize + new VuControlActivityRecordList(0).MinPossibleDataStructureSize;
            }
        }

        public override void CreateStructureMembers(Int32 targetSizeOfStructure)
        {
            Clear();
            // Only the count member is created; Parse adds the list member once the count is
            // known.
            Add(StructureContent.NoOfControls, new Integer8());
        }

        public Integer8 NoOfControls
        {
            get
            {
                return (Integer8) this[StructureContent.NoOfControls];
            }
        }

        public VuControlActivityRecordList VuControlActivityRecords
        {
            get
            {
                // Returns null before Parse, or after a Parse with a count of zero. After a failed
                // list parse, the list added just before stays in place and is returned.
                if (!ContainsKey(StructureContent.VuControlActivityRecords))
                {
                    return null;
                }

                return (VuControlActivityRecordList)this[StructureContent.VuControlActivityRecords];
            }
        }




        public override Int32 Parse(ref Byte[] data, Int32 startPosition)
        {
            // A fresh member set drops any list from an earlier Parse.
            CreateStructureMembers(0);
            var bytesParsed = 0;

            // There is no catch around these steps, so an exception from the count or the list
            // parse is not wrapped, and no reset is done.
            bytesParsed += this.ParseStaticPartOfStructure(ref data, startPosition);

            if ((Int32)this.NoOfControls > 0)
            {
                // A new record instance is built only to read one record's size. For example, a
                // count of 4 sizes the list at four times that DataStructureSize.
                var vuControlActivityRecordCollectionSize = (Int32)this.NoOfControls * new VuControlActivityRecord().DataStructureSize;
                Add(StructureContent.VuControlActivityRecords, new VuControlActivityRecordList(vuControlActivityRecordCollectionSize));
                bytesParsed += this.VuControlActivityRecords.Parse(ref data, startPosition + bytesParsed);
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
                return this.NoOfControls.DataStructureSize;
            }
        }
    }
}
