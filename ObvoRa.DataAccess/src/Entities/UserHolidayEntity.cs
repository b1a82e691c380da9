/*
 * Entity Framework entity storing a named holiday on a given date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities {
    public class UserHolidayEntity {
        /// <summary>
        /// Id, Name and Date are columns 1, 2 and 3 of a single unique index named
        /// UserHoliday_HolidayName_UNIQUE.
        /// </summary>
        [Required, Key, Index("UserHoliday_HolidayName_UNIQUE", 1, IsUnique = true)]
        public int UserHolidayEntityId { get; set; }

        [Required, MaxLength(255), Index("UserHoliday_HolidayName_UNIQUE", 2, IsUnique = true)]
        public string Name { get; set; }

        [Required, Display(Name = "Date"), Index("UserHoliday_HolidayName_UNIQUE", 3, IsUnique = true)]
        public DateTime Date { get; set; }

        public UserHolidayEntity() { }
    }
}
