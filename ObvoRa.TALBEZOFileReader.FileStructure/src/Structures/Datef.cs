/*
 * Holds a date as three BCD fields, a two-byte year and a one-byte month and day, and turns them
 * into a DateTime through the Date property.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
    using System;

    public class Datef : ElementaryStaticStruct<Datef.StructureContent, BCDString>
    {
        #region Structure description

        public enum StructureContent
        {
            Year,       // (BCDString) = yyyy
            Month,      // (BCDString) = mm
            Day,        // (BCDString) = dd
        }
        #endregion

        #region Overridden Members

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.Year, new BCDString(2));
            Add(StructureContent.Month, new BCDString(1));
            Add(StructureContent.Day, new BCDString(1));
        }
        #endregion

        #region Properties

        public BCDString Year
        {
            get { return this[StructureContent.Year]; }
        }
        public BCDString Month
        {
            get { return this[StructureContent.Month]; }
        }
        public BCDString Day
        {
            get { return this[StructureContent.Day]; }
        }
        #endregion

        #region Convenience methods

        /// <summary>
        /// Parses each field's ToString text with Convert.ToInt32, so it relies on the BCD strings
        /// reading as decimal digits. Non-numeric text throws FormatException. A month or day that
        /// is zero or out of range makes the DateTime constructor throw
        /// ArgumentOutOfRangeException; for example, a month that reads as 0 fails here.
        /// </summary>
        public DateTime Date
        {
            get
            {
                int year = Convert.ToInt32(this.Year.ToString());
                int month = Convert.ToInt32(this.Month.ToString());
                int day = Convert.ToInt32(this.Day.ToString());
                return new DateTime(year, month, day);
            }
        }

        #endregion

    }
}
