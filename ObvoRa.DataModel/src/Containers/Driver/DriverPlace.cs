/*
 * Represents a place entry recorded against a driver card, marking the begin or end of a period.
 * It carries a nation code, an odometer reading, the vehicle, free text and an optional GNSS
 * record. Equals matches two entries on the base comparison plus nation code and entry type.
 * ContentEquals first requires Equals and then compares the remaining stored fields one by one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using ObvoRa.DataModel.Containers.Base;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverPlace : DriverCardRelatedBaseEvent,
        IEquatable<DriverPlace>, IContentComparable<DriverPlace>
    {
        public enum PlaceEntryType
        {
            Begin,
            End
        }

        /// <summary>
        /// Each truncated time is computed on its first read and then kept, so a later change to
        /// StartTime or EndTime does not change it.
        /// </summary>
        private DateTime? _startTimeTruncated;
        private DateTime? _endTimeTruncated;

        public int PlaceId { get; set; }
        public int NationCode { get; set; }
        public PlaceEntryType EntryType { get; set; }
        public int OdometerValue { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsModifiedByUser { get; set; }
        public bool Touched { get; set; }
        public string Text { get; set; }
        public string Vehicle { get; set; }
        public string Driver { get; set; }
        public int DriverId { get; set; }

        public DateTime StartTimeTruncated
        {
            get
            {
                if (!_startTimeTruncated.HasValue)
                {
                    _startTimeTruncated = StartTime.Truncate();
                }

                return _startTimeTruncated.Value;
            }
        }

        public DateTime EndTimeTruncated
        {
            get
            {
                if (!_endTimeTruncated.HasValue)
                {
                    _endTimeTruncated = EndTime.Truncate();
                }

                return _endTimeTruncated.Value;
            }
        }

        public DateTime? Modified { get; set; }
        public GnssPlaceRecord GnssPlace { get; set; }

        /// <summary>
        /// AreEqual comes from the base class; this adds a check on nation code and entry type.
        /// </summary>
        public bool Equals(DriverPlace other)
        {
            return AreEqual(this, other) && NationCode == other.NationCode
                   && EntryType == other.EntryType;
        }

        /// <summary>
        /// Copies only the id from the given entry and leaves every other field as it is.
        /// </summary>
        public void SetId(DriverPlace eventWithId)
        {
            PlaceId = eventWithId.PlaceId;
        }

        /// <summary>
        /// Returns false as soon as any field differs. Entry type and nation code are checked
        /// inside Equals and again below.
        /// </summary>
        public bool ContentEquals(DriverPlace other)
        {
            if (!Equals(other)) return false;

            if (EntryType != other.EntryType) return false;

            if (DriverCardId != other.DriverCardId) return false;

            if (!Equals(DriverCardNumber, other.DriverCardNumber)) return false;

            if (NationCode != other.NationCode) return false;

            if (OdometerValue != other.OdometerValue) return false;

            if (Vehicle != other.Vehicle) return false;

            if (Text != other.Text) return false;

            // When this GnssPlace is null, the expression yields null, which ?? turns into false.
            // The GNSS check is then skipped, and a record is compared only when this one is
            // non-null.
            if (!GnssPlace?.Equals(other.GnssPlace) ?? false) return false;

            return true;
        }

        public override EventType EventType
        {
            get { return EventType.DriverPlace; }
        }
    }
}
