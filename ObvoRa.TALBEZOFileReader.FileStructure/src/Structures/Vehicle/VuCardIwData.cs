/*
 * Reads a counted list of card records: a count field first, then a list sized from that count,
 * added only when the count is above zero. Parse rebuilds the member set with just the count and
 * has the base class parse the count's bytes. It then adds the list and parses it directly after
 * those bytes, and returns the total number of bytes consumed. On any exception the members are
 * reset to a fresh count and an empty list before a ListParseException is thrown.
 */
using System;
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuCardIwData : ElementaryDynamicStruct<VuCardIwData.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            NoOfIwRecords, VuCardIwRecords
        }


        /// <summary>
        /// Passes 0 to the base constructor; the list's size is only worked out later in Parse,
        /// from the count.
        /// </summary>
        public VuCardIwData()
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
                // A throwaway list built with size 0 supplies the list's maximum size, which is
                // added to the count field's size.
                var vuCardIwRecordListTemporary = new VuCardIwRecordList(0);

                return this.StaticPartDataStructureSize + vuCardIwRecordListTemporary.MaxPossibleDataStructureSize;
            }
        }

        /// <summary>
        /// Die Minimale Länge der Struktur (ohne Struktur-Header)
        /// </summary>
        public override Int32 MinPossibleDataStructureSize
        {
            get
            {
                // The minimum counts only the count field, which matches a count of zero, where no
                // list is added.
                return this.StaticPartDataStructureSize;
            }
        }

        public override void CreateStructureMembers(Int32 targetSizeOfStructure)
        {
            Clear();
            // Only the count member is created here; Parse adds the list member once the count is
            // known.
            Add(StructureContent.NoOfIwRecords, new Integer16());
        }

        public Integer16 NoOfIwRecords
        {
            get
            {
                return (Integer16) this[StructureContent.NoOfIwRecords];
            }
        }

        public VuCardIwRecordList VuCardIwRecords
        {
            get
            {
                // Returns null while no list has been added: before Parse, or after a successful
                // Parse with a count of zero. After a failed Parse it returns the empty list added
                // in the catch block.
                if (!ContainsKey(StructureContent.VuCardIwRecords))
                {
                    return null;
                }

                return (VuCardIwRecordList)this[StructureContent.VuCardIwRecords];
            }
        }




        public override Int32 Parse(ref Byte[] data, Int32 startPosition)
        {
            // A fresh member set drops any list left over from an earlier Parse.
            CreateStructureMembers(0);
            var bytesParsed = 0;

            try
            {
                // After this call bytesParsed holds the count field's size, so the list is read
                // starting right after it.
                bytesParsed += this.ParseStaticPartOfStructure(ref data, startPosition);

                if ((Int32)this.NoOfIwRecords > 0)
                {
                    // A new record instance is built only to read one record's size. For example,
                    // a count of 3 gives a list size of three times that DataStructureSize.
                    var vuCardIwRecordCollectionSize = (Int32)this.NoOfIwRecords*new VuCardIwRecord().DataStructureSize;
                    Add(StructureContent.VuCardIwRecords, new VuCardIwRecordList(vuCardIwRecordCollectionSize));
                    bytesParsed += this.VuCardIwRecords.Parse(ref data, startPosition + bytesParsed);
                }
            }
            catch (System.Exception exception)
            {
                // Resetting to a count plus an empty list keeps both getters usable after a
                // failure, and the list getter then returns that empty list rather than null.
                Clear();
                Add(StructureContent.NoOfIwRecords, new Integer16());
                Add(StructureContent.VuCardIwRecords, new VuCardIwRecordList(0));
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
                return this.NoOfIwRecords.DataStructureSize;
            }
        }
    }
}
