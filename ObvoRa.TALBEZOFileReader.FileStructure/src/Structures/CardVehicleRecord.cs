/*
 * Describes one vehicle-use entry on a card: begin and end odometer, first and last use times, the
 * vehicle registration and a BCD block counter. The end odometer property falls back to the begin
 * reading when the stored end value is invalid, and validity is built on that property. A record
 * counts as invalid when neither odometer is valid or when every field still equals a freshly
 * constructed default.
 */
using System;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
// ReSharper disable once CheckNamespace

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class CardVehicleRecord : ElementaryStaticStruct<CardVehicleRecord.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            vehicleOdometerBegin,
            vehicleOdometerEnd,
            vehicleFirstUse,
            vehicleLastUse,
            vehicleRegistration,
            vuDataBlockCounter,
        }

        /// <summary>
        /// Shared by the counter member and the blank counter in IsValid, so the two always have
        /// the same length.
        /// </summary>
        private const int _dataBlockCounterLength = 2;

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.vehicleOdometerBegin, new OdometerShort());
            Add(StructureContent.vehicleOdometerEnd, new OdometerShort());
            Add(StructureContent.vehicleFirstUse, new TimeReal());
            Add(StructureContent.vehicleLastUse, new TimeReal());
            Add(StructureContent.vehicleRegistration, new VehicleRegistrationIdentification());
            Add(StructureContent.vuDataBlockCounter, new BCDString(_dataBlockCounterLength));
        }

        #region Properties

        public OdometerShort vehicleOdometerBegin
        {
            get { return (OdometerShort) this[StructureContent.vehicleOdometerBegin]; }
        }

        public OdometerShort vehicleOdometerEnd
        {
            get
            {
                var firstUseKilometer = (OdometerShort) this[StructureContent.vehicleOdometerEnd];
                // An invalid stored end reading is replaced by the begin reading.
                if (!firstUseKilometer.IsValid)
                {
                    return vehicleOdometerBegin;
                }

                return firstUseKilometer;
            }
        }

        public TimeReal vehicleFirstUse
        {
            get { return (TimeReal) this[StructureContent.vehicleFirstUse]; }
        }

        public TimeReal vehicleLastUse
        {
            get { return (TimeReal) this[StructureContent.vehicleLastUse]; }
        }

        public VehicleRegistrationIdentification vehicleRegistration
        {
            get { return (VehicleRegistrationIdentification) this[StructureContent.vehicleRegistration]; }
        }

        public BCDString vuDataBlockCounter
        {
            get { return (BCDString) this[StructureContent.vuDataBlockCounter]; }
        }

        public bool IsValid
        {
            get
            {
                var dataBlockCounter = new BCDString(_dataBlockCounterLength);
                var date = new TimeReal();
                // Through the fallback above, this is false only when both the end and the begin
                // readings are invalid.
                if (!vehicleOdometerEnd.IsValid)
                {
                    return false;
                }

                // Compares every field against fresh instances; for example begin 0 with an
                // invalid end reads as end 0 via the fallback, and if the times, registration and
                // counter are also untouched the record is treated as empty.
                if (vehicleOdometerBegin.Value == 0 &&
                    vehicleOdometerEnd.Value == 0 &&
                    vehicleFirstUse.Equals(date) &&
                    vehicleLastUse.Equals(date) &&
                    !vehicleRegistration.IsValid &&
                    vuDataBlockCounter.Equals(dataBlockCounter))
                {
                    return false;
                }
                return true;
            }
        }

        #endregion
    }
}
