/*
 * Reads one daily activity record: a fixed header of five fields followed by a variable-length
 * change list. The size of that list comes from the record's own length field. Parse rebuilds the
 * header members, parses them through the base class, then reads activityRecordLength to decide
 * whether to attach an ActivityChangeInfoList and how many bytes to give it.
 * StaticPartDataStructureSize sums every member that isn't that list, so it gives the header size
 * both before and after the list is added. GetStaticPartDataStructureSize lets other code get the
 * header size without parsing any data.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    public class CardActivityDailyRecord : ElementaryDynamicStruct<CardActivityDailyRecord.StructureContent, IElementaryData>
    {
        #region Constructors

        public CardActivityDailyRecord() : base(0)
        { }

        #endregion


        #region Overridden Members

        /// <summary>
        /// Builds only the fixed header. activityChangeInfo has an enum entry but is added by
        /// Parse, once the length field is known. Clear first drops any list left from an earlier
        /// parse, so a reparse starts from the header alone. The size argument is not used here.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.activityPreviousRecordLength, new Integer16());
            Add(StructureContent.activityRecordLength, new Integer16());
            Add(StructureContent.activityRecordDate, new TimeReal());
            Add(StructureContent.activityDailyPresenceCounter, new BCDString(2));
            Add(StructureContent.activityDayDistance, new Integer16());
        }

        #endregion

        #region Structure description

        public enum StructureContent
        {
            activityPreviousRecordLength,   // 16
            activityRecordLength,           // 16
            activityRecordDate,             // TimeReal
            activityDailyPresenceCounter,   // BCDString(2)
            activityDayDistance,            // 16
            activityChangeInfo,             // ActivityChangeInfo
        }

        #endregion

        #region Properties

        public ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.Integer16 activityPreviousRecordLength
        {
            get { return (ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.Integer16)this[StructureContent.activityPreviousRecordLength]; }
        }

        public ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.Integer16 activityRecordLength
        {
            get { return (ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.Integer16)this[StructureContent.activityRecordLength]; }
        }

        public ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.TimeReal activityRecordDate
        {
            get { return (ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.TimeReal)this[StructureContent.activityRecordDate]; }
        }

        public ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.BCDString activityDailyPresenceCounter
        {
            get { return (ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.BCDString)this[StructureContent.activityDailyPresenceCounter]; }
        }

        public ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.Integer16 activityDayDistance
        {
            get { return (ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.Integer16)this[StructureContent.activityDayDistance]; }
        }

        /// <summary>
        /// Returns null when no list was attached. That happens when the parsed record length is
        /// zero or less, or when Parse has not run yet.
        /// </summary>
        public ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections.ActivityChangeInfoList activityChangeInfo
        {
            get
            {
                if (!this.ContainsKey(StructureContent.activityChangeInfo))
                    return null;

                return (ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections.ActivityChangeInfoList)this[StructureContent.activityChangeInfo];
            }
        }
        #endregion


        #region Parse overrides
        #region MaxPossibleDataStructureSize

        override public int MaxPossibleDataStructureSize
        {
            // Uses a fresh ActivityChangeInfoList built with size 0 rather than the member, which
            // may be absent, so the bound can be read before parsing.
            get { return StaticPartDataStructureSize + new ActivityChangeInfoList(0).MaxPossibleDataStructureSize; }
        }

        #endregion
        #region MinPossibleDataStructureSize

        override public int MinPossibleDataStructureSize
        {
            get { return StaticPartDataStructureSize + new ActivityChangeInfoList(0).MinPossibleDataStructureSize; }
        }

        #endregion

        /// <summary>
        /// The order of steps matters. CreateStructureMembers resets the record to its header, the
        /// header is parsed so activityRecordLength holds a value, and only then is the list sized.
        /// Example: if the header totalled 12 bytes and the length field read 20, the list would be
        /// created for 8 bytes and parsed right after the header. A length of exactly 12 attaches a
        /// list built for 0 bytes and stops. Returns the number of bytes consumed.
        /// </summary>
        public override int Parse(ref byte[] data, int startPosition)
        {
            CreateStructureMembers(0);
            int length = 0;

            length += this.ParseStaticPartOfStructure(ref data, startPosition);

            // A zero or negative length leaves the record with its header only and no
            // activityChangeInfo entry.
            if ((int)this.activityRecordLength > 0)
            {
                int sizeOfVariablePart = (int)this.activityRecordLength - StaticPartDataStructureSize;
                
                this.Add(StructureContent.activityChangeInfo, new ActivityChangeInfoList(sizeOfVariablePart));

                // The list built for 0 bytes stays attached but is not parsed.
                if (sizeOfVariablePart == 0)
                    return length;

                length += this.activityChangeInfo.Parse(ref data, startPosition + length);
            }

            return length;
        }

        private int ParseStaticPartOfStructure(ref byte[] data, int startPosition)
        {
            // Sets the size the base parse expects to the header plus one change-info entry. At
            // this point the dictionary holds only the header members, so only they are present
            // for the base parse.
            _expectedCollectionSizeInByte = StaticPartDataStructureSize + ActivityChangeInfoBase.GetActivityChangeInfoStructureSize();
            return base.Parse(ref data, startPosition);
        }

        private int StaticPartDataStructureSize
        {
            get
            {
                int length = 0;
                foreach (System.Collections.Generic.KeyValuePair<StructureContent, IElementaryData> p in this)
                {
                    if (p.Value.GetType() != typeof(ActivityChangeInfoList))
                        length += p.Value.DataStructureSize;
                }
                return length;
            }
        }
        #endregion

        public static int GetStaticPartDataStructureSize()
        {
            // A fresh instance gives the header size from the member definitions alone.
            CardActivityDailyRecord card = new CardActivityDailyRecord();
            card.CreateStructureMembers(0);

            return card.StaticPartDataStructureSize;
        }
    }
}
