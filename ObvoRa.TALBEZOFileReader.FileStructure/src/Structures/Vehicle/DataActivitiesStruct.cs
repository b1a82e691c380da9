/*
 * Lays out a fixed sequence of members for one day's record: a download date, a midnight odometer
 * value, then card, activity, place and specific-condition blocks, and finally a signature member.
 * CreateStructureMembers fills the keyed member set in enum order, and the typed properties read
 * each member back by its key with a cast. The Signature member is built last from the six data
 * members, which it fetches through those properties, so they must already be present when it is
 * constructed.
 */
using System.Collections.Generic;

using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Files;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// activities.DDD
    /// </summary>
    public class DataActivitiesStruct : ElementaryStaticStruct<DataActivitiesStruct.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Keys for the members, in the same order in which CreateStructureMembers adds them, with
        /// Signature last.
        /// </summary>
        public enum StructureContent { DateOfDayDownloaded, OdometerValueMidnight, VuCardIwData, VuActivityDailyData, VuPlaceDailyWorkPeriodData, VuSpecificConditionData, Signature }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Empties the member set first so that a repeated call rebuilds the layout instead of
            // adding to what an earlier call left.
            Clear();

            Add(StructureContent.DateOfDayDownloaded, new TimeReal());
            Add(StructureContent.OdometerValueMidnight, new OdometerShort());
            Add(StructureContent.VuCardIwData, new VuCardIwData());
            Add(StructureContent.VuActivityDailyData, new VuActivityDailyData());
            Add(StructureContent.VuPlaceDailyWorkPeriodData, new VuPlaceDailyWorkPeriodData());
            Add(StructureContent.VuSpecificConditionData, new VuSpecificConditionData());

            // The list is filled by the getters below, which look each member up by key, so moving
            // this Add above the others would run those lookups before the members exist;
            // Signature itself is not in the list.
            Add(StructureContent.Signature, new CollectionSignature(new List<IElementaryData>
                                                                        {
                                                                            DateOfDayDownloaded,
                                                                            OdometerValueMidnight,
                                                                            VuCardIwData,
                                                                            VuActivityDailyData,
                                                                            VuPlaceDailyWorkPeriodData,
                                                                            VuSpecificConditionData
                                                                        }));
        }

        /// <summary>
        /// Each getter casts the member stored under its key to the type added for it in
        /// CreateStructureMembers, so changing a type there means changing the cast here.
        /// </summary>
        public TimeReal DateOfDayDownloaded
        {
            get { return (TimeReal)this[StructureContent.DateOfDayDownloaded]; }
        }

        public OdometerShort OdometerValueMidnight
        {
            get { return (OdometerShort)this[StructureContent.OdometerValueMidnight]; }
        }

        public VuCardIwData VuCardIwData
        {
            get { return (VuCardIwData)this[StructureContent.VuCardIwData]; }
        }

        public VuActivityDailyData VuActivityDailyData
        {
            get { return (VuActivityDailyData)this[StructureContent.VuActivityDailyData]; }
        }

        public VuPlaceDailyWorkPeriodData VuPlaceDailyWorkPeriodData
        {
            get { return (VuPlaceDailyWorkPeriodData)this[StructureContent.VuPlaceDailyWorkPeriodData]; }
        }

        public VuSpecificConditionData VuSpecificConditionData
        {
            get { return (VuSpecificConditionData)this[StructureContent.VuSpecificConditionData]; }
        }

        public CollectionSignature Signature
        {
            get { return (CollectionSignature)this[StructureContent.Signature]; }
        }
    }
}
