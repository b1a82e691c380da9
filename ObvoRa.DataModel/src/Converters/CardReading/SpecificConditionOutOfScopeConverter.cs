/*
 * Turns specific-condition records into out-of-scope periods. It keeps only valid OutOfScopeBegin
 * and OutOfScopeEnd records and sorts them by entry time. It then pairs each Begin with the next
 * End to make one period per pair.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using CheckStop = ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.SpecificConditionType.ConditionType;

namespace ObvoRa.DataModel.Converters.CardReading
{
    public static class SpecificConditionOutOfScopeConverter
    {
        public static List<RelatedOutOfScope> ToOutOfScope(this SpecificConditionRecordList specificConditionRecordList)
        {
            // Takes the values of the record collection into a list and builds RelatedOutOfScope
            // items.
            return ToOutOfScope<RelatedOutOfScope>(specificConditionRecordList.Select(i => i.Value).ToList());
        }

        public static List<T> ToOutOfScope<T>(this List<SpecificConditionRecord> specificConditionRecordList) where T : OutOfScope, new()
        {
            // Sorting comes before pairing, because the loop relies on time order; OrderBy is
            // stable, so a Begin and an End with the same time keep their input order.
            var sortedRecordList = specificConditionRecordList
                .Where(i => i.IsValid)
                .Where(i => i.specificConditionType.Condition == CheckStop.OutOfScopeBegin || i.specificConditionType.Condition == CheckStop.OutOfScopeEnd)
                .OrderBy(i => i.entryTime.RawDate).ToList();

            var specificConditions = new List<T>();
            // find each out of scope block
            SpecificConditionRecord concurrentOutOfScopeBlockBegin = null;
            // A second Begin before any End replaces the first one. An End with no open Begin is
            // ignored, and a final Begin with no End yields nothing. Example: Begin 08:00, Begin
            // 09:00, End 10:00, End 11:00 gives one period, 09:00 to 10:00.
            foreach (var specificCondition in sortedRecordList)
            {
                // check type  
                if (specificCondition.specificConditionType.Condition == CheckStop.OutOfScopeBegin)
                {
                    // reset begin block record
                    concurrentOutOfScopeBlockBegin = specificCondition;
                }
                // wait for block end only if begin block record existing 
                else if (concurrentOutOfScopeBlockBegin != null)
                {
                    // Each period runs from the open Begin's entry time to this End's entry time.
                    var outOfScope = new T()
                    {
                        StartTime = concurrentOutOfScopeBlockBegin.entryTime.RawDate,
                        EndTime = specificCondition.entryTime.RawDate
                    };
                    specificConditions.Add(outOfScope);

                    // end of out of block 
                    concurrentOutOfScopeBlockBegin = null;
                }
            }

            return specificConditions;
        }

    }
}
