/*
 * Describes one fixed-layout control activity record as five keyed fields: control type, control
 * time, control card number, and the begin and end of a download period. CreateStructureMembers
 * creates one member per StructureContent key. Each property looks its member up by key and casts
 * it back to its type.
 */
using System;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuControlActivityRecord : ElementaryStaticStruct<VuControlActivityRecord.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            ControlType,
            ControlTime,
            ControlCardNumber,
            DownloadPeriodBeginTime,
            DownloadPeriodEndTime
        }

        public override void CreateStructureMembers(Int32 targetSizeOfStructure)
        {
            // Clear runs first, so a repeated call rebuilds the set instead of adding to it.
            Clear();
            Add(StructureContent.ControlType, new ControlType());
            // ControlTime and both download period bounds share TimeReal, so only their keys tell
            // them apart.
            Add(StructureContent.ControlTime, new TimeReal());
            Add(StructureContent.ControlCardNumber, new FullCardNumber());
            Add(StructureContent.DownloadPeriodBeginTime, new TimeReal());
            Add(StructureContent.DownloadPeriodEndTime, new TimeReal());
        }

        /// <summary>
        /// ControlType names both this property and its type. In the cast, the name is looked up as
        /// the type, and a member of another type under this key would throw InvalidCastException.
        /// </summary>
        public ControlType ControlType
        {
            get
            {
                return (ControlType) this[StructureContent.ControlType];
            }
        }

        public TimeReal ControlTime
        {
            get
            {
                return (TimeReal) this[StructureContent.ControlTime];
            }
        }

        public FullCardNumber ControlCardNumber
        {
            get
            {
                return (FullCardNumber) this[StructureContent.ControlCardNumber];
            }
        }

        public TimeReal DownloadPeriodBeginTime
        {
            get
            {
                return (TimeReal) this[StructureContent.DownloadPeriodBeginTime];
            }
        }

        public TimeReal DownloadPeriodEndTime
        {
            get
            {
                return (TimeReal) this[StructureContent.DownloadPeriodEndTime];
            }
        }
    }
}
