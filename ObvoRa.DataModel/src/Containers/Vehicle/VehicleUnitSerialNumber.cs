/*
 * VehicleUnitSerialNumber holds four numeric parts and a hyphen-joined string form. One
 * constructor builds the string from the numbers, the other parses the numbers out of a string,
 * and the static ToString joins them in a fixed order. All values have private setters and are
 * fixed once the constructor has run.
 */
using System;
using System.Text;

namespace ObvoRa.DataModel.Containers.Vehicle {

    public class VehicleUnitSerialNumber {

        public static readonly char Separator = '-';

        public VehicleUnitSerialNumber(int serialNumber, short monthYear, byte equipmentType, byte manufacturerCode) {
            SerialNumber = serialNumber;
            MonthYear = monthYear;
            EquipmentType = equipmentType;
            ManufacturerCode = manufacturerCode;
            // Example: (1234, 512, 6, 17) gives "1234-512-6-17".
            UniqueSerialNumber = ToString(SerialNumber, MonthYear, EquipmentType, ManufacturerCode);
        }
        /// <summary>
        /// The input must split into at least four parts, and any extra parts are ignored. Null,
        /// missing parts, non-numeric text or out-of-range values (such as over 255 for a byte)
        /// throw. The string is kept exactly as given, so "0012-1-2-3" keeps its zeros while
        /// SerialNumber is 12.
        /// </summary>
        public VehicleUnitSerialNumber(string vehicleUnitSerialNumber) {
            var parts = vehicleUnitSerialNumber.Split(Separator);
            UniqueSerialNumber = vehicleUnitSerialNumber;
            SerialNumber = Convert.ToInt32(parts[0]);
            MonthYear = Convert.ToInt16(parts[1]);
            EquipmentType = Convert.ToByte(parts[2]);
            ManufacturerCode = Convert.ToByte(parts[3]);
            
        }

        /// <summary>
        /// Parts are written in the same order the string constructor reads them, with Separator
        /// between them and none at the end.
        /// </summary>
        public static string ToString(int serialNumber, short monthYear, byte equipmentType, byte manufacturerCode) {
            var sb = new StringBuilder();
            sb.Append(serialNumber);
            sb.Append(Separator);
            sb.Append(monthYear);
            sb.Append(Separator);
            sb.Append(equipmentType);
            sb.Append(Separator);
            sb.Append(manufacturerCode);

            return sb.ToString();
        }

        public string UniqueSerialNumber { get; private set; }

        public int SerialNumber { get;private set; }
        public short MonthYear { get; private set; }
        public byte EquipmentType { get; private set; }
        public byte ManufacturerCode { get; private set;}

        

    }
}
