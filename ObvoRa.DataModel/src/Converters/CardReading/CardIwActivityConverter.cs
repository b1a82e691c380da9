 /*
  * Maps card insertion and withdrawal records read from a vehicle unit into
  * DriverCardInsertionWithdrawal containers, one container per record in input order, with no
  * filtering or merging. One overload takes the first-generation collection, whose items carry
  * their data in Value, and the other takes a plain list of second-generation records. Both copy
  * the same fields and stamp every output with the midnight date and odometer value supplied by
  * the caller. Three private helpers translate the raw card type, slot and manual-input codes into
  * the container's enums.
  */
 using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Converters.CardReading
{
    public static class CardIwActivityConverter
    {
        /// <summary>
        /// Holder names and the previous vehicle's registration number come from their decoded
        /// text, dates from RawDate, and nation codes from each structure's NationCode. The
        /// midnight date and odometer value are not read from the records, so every container
        /// produced by one call gets identical values for them.
        /// </summary>
        public static List<DriverCardInsertionWithdrawal> ToDriverCardInsertionWithdrawal(this VuCardIwRecordList cardIwRecordList, DateTime midnightDate, int vehicleOdometerValueMidnight)
        {
            List<DriverCardInsertionWithdrawal> drivers = new List<DriverCardInsertionWithdrawal>();


            foreach (var record in cardIwRecordList)
            {
                var driver = new DriverCardInsertionWithdrawal()
                {
                    CardHolderSurneme = record.Value.CardHolderName.holderSurname.Decoded,
                    CardHolderFirstNames = record.Value.CardHolderName.holderFirstNames.Decoded,
                    CardType = GetCardType(record.Value.FullCardNumber.cardType),
                    CardIssuingNationCode = record.Value.FullCardNumber.cardIssuingMemberState.NationCode,
                    CardNumber = new DriverCardNumber(record.Value.FullCardNumber),
                    CardExpiryDate = record.Value.CardExpiryDate.RawDate,
                    CardInsertionTime = record.Value.CardInsertionTime.RawDate,
                    CardWithdrawalTime = record.Value.CardWithdrawalTime.RawDate,
                    VehicleOdometerValueAtInsertion = (int)record.Value.VehicleOdometerValueAtInsertion.Value,
                    VehicleOdometerValueAtWithdrawal = (int)record.Value.VehicleOdometerValueAtWithdrawal.Value,
                    CardSlotNumber = GetCardSlotNumber(record.Value.CardSlotNumber),
                    VehicleOdometerMidnightDate = midnightDate,
                    VehicleOdometerValueMidnight = vehicleOdometerValueMidnight,
                    PrevVehicleRegistrationNumber = new Containers.Vehicle.VehicleRegistrationNumber(
                        record.Value.PreviousVehicleInfo.VehicleRegistrationIdentification.vehicleRegistrationNumber.Decoded),
                    PrevVehicleRegistrationNationCode = record.Value.PreviousVehicleInfo.VehicleRegistrationIdentification.vehicleRegistrationNation.NationCode,
                    PrevCardWithdrawalTime = record.Value.PreviousVehicleInfo.CardWithdrawalTime.RawDate,
                    ManualImputFlag = GetManualImputFlag(record.Value.ManualInputFlag)
                };
                // Records are appended as read, so repeated records in the source produce repeated
                // containers.
                drivers.Add(driver);
            }

            return drivers;
        }

        /// <summary>
        /// Uses the same field mapping as the first overload, but reads each record's structures
        /// directly instead of through Value. The result is again one container per record, in list
        /// order.
        /// </summary>
        public static List<DriverCardInsertionWithdrawal> ToDriverCardInsertionWithdrawal(this List<TALBEZOFileReader.FileStructure.Structures.Vehicle.VuCardIwRecordSecondGen> cardIwRecordList, DateTime midnightDate, int vehicleOdometerValueMidnight)
        {
            List<DriverCardInsertionWithdrawal> drivers = new List<DriverCardInsertionWithdrawal>();


            foreach (var record in cardIwRecordList)
            {
                var driver = new DriverCardInsertionWithdrawal()
                {
                    CardHolderSurneme = record.CardHolderName.holderSurname.Decoded,
                    CardHolderFirstNames = record.CardHolderName.holderFirstNames.Decoded,
                    CardType = GetCardType(record.FullCardNumber.cardType),
                    CardIssuingNationCode = record.FullCardNumber.cardIssuingMemberState.NationCode,
                    CardNumber = new DriverCardNumber(record.FullCardNumber),
                    CardExpiryDate = record.CardExpiryDate.RawDate,
                    CardInsertionTime = record.CardInsertionTime.RawDate,
                    CardWithdrawalTime = record.CardWithdrawalTime.RawDate,
                    VehicleOdometerValueAtInsertion = (int)record.VehicleOdometerValueAtInsertion.Value,
                    VehicleOdometerValueAtWithdrawal = (int)record.VehicleOdometerValueAtWithdrawal.Value,
                    CardSlotNumber = GetCardSlotNumber(record.CardSlotNumber),
                    VehicleOdometerMidnightDate = midnightDate,
                    VehicleOdometerValueMidnight = vehicleOdometerValueMidnight,
                    PrevVehicleRegistrationNumber = new Containers.Vehicle.VehicleRegistrationNumber(
                        record.PreviousVehicleInfo.VehicleRegistrationIdentification.vehicleRegistrationNumber.Decoded),
                    PrevVehicleRegistrationNationCode = record.PreviousVehicleInfo.VehicleRegistrationIdentification.vehicleRegistrationNation.NationCode,
                    PrevCardWithdrawalTime = record.PreviousVehicleInfo.CardWithdrawalTime.RawDate,
                    ManualImputFlag = GetManualImputFlag(record.ManualInputFlag)
                };
                drivers.Add(driver);
            }

            return drivers;
        }

        /// <summary>
        /// Checks the raw EquipmentTypeValue against 0 through 7 in turn, and each of those values
        /// maps to one named member. Any other value falls through to Rfu. For example, 2 gives
        /// WorkshopCard and 9 gives Rfu.
        /// </summary>
        private static DriverCardInsertionWithdrawal.EquipmentType GetCardType(TALBEZOFileReader.FileStructure.DataTypes.EquipmentType fullCardNumberType)
        {
            if (fullCardNumberType.EquipmentTypeValue == 0)
            {
                return DriverCardInsertionWithdrawal.EquipmentType.Reserved;
            }
            if (fullCardNumberType.EquipmentTypeValue == 1)
            {
                return DriverCardInsertionWithdrawal.EquipmentType.DriverCard;
            }
            if (fullCardNumberType.EquipmentTypeValue == 2)
            {
                return DriverCardInsertionWithdrawal.EquipmentType.WorkshopCard;
            }
            if (fullCardNumberType.EquipmentTypeValue == 3)
            {
                return DriverCardInsertionWithdrawal.EquipmentType.ControlCard;
            }
            if (fullCardNumberType.EquipmentTypeValue == 4)
            {
                return DriverCardInsertionWithdrawal.EquipmentType.CompanyCard;
            }
            if (fullCardNumberType.EquipmentTypeValue == 5)
            {
                return DriverCardInsertionWithdrawal.EquipmentType.ManufacturingCard;
            }
            if (fullCardNumberType.EquipmentTypeValue == 6)
            {
                return DriverCardInsertionWithdrawal.EquipmentType.VehicleUnit;
            }
            if (fullCardNumberType.EquipmentTypeValue == 7)
            {
                return DriverCardInsertionWithdrawal.EquipmentType.MotionSensor;
            }
            else
            {
                return DriverCardInsertionWithdrawal.EquipmentType.Rfu;
            }

        }

        /// <summary>
        /// Only DriverSlot maps to DriverSlot. Every other slot value, CoDriverSlot or anything
        /// else the source type can hold, becomes CoDriverSlot.
        /// </summary>
        private static DriverCardInsertionWithdrawal.SlotNumber GetCardSlotNumber(TALBEZOFileReader.FileStructure.DataTypes.CardSlotNumber cardSlotNumber)
        {
            if (cardSlotNumber.Slot == TALBEZOFileReader.FileStructure.DataTypes.CardSlotNumber.SlotNumber.DriverSlot)
            {
                return DriverCardInsertionWithdrawal.SlotNumber.DriverSlot;
            }
            else
            {
                return DriverCardInsertionWithdrawal.SlotNumber.CoDriverSlot;
            }

        }

        /// <summary>
        /// Only NoEntry maps to NoEntry; any other flag value is reported as ManualEntries.
        /// </summary>
        private static DriverCardInsertionWithdrawal.InputFlag GetManualImputFlag(TALBEZOFileReader.FileStructure.DataTypes.ManualInputFlag manualInputFlag)
        {
            if (manualInputFlag.Flag == TALBEZOFileReader.FileStructure.DataTypes.ManualInputFlag.InputFlag.NoEntry)
            {
                return DriverCardInsertionWithdrawal.InputFlag.NoEntry;
            }
            else
            {
                return DriverCardInsertionWithdrawal.InputFlag.ManualEntries;
            }
        }
    }
}
