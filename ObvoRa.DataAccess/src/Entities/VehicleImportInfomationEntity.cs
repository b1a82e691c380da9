/*
 * Entity Framework entity recording when data for a vehicle was last imported.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities {
    public class VehicleImportInfomationEntity {
        [Required, Key]
        public long VehicleImportInfomationEntityId { get; set; }

        public DateTime LastImportDate { get; set; }

        /// <summary>
        /// The unique index on this foreign key allows at most one import record per vehicle.
        /// </summary>
        [Required, ForeignKey("Vehicle"), Index("VehicleImportInfomation_Vehicle_UNIQUE", IsUnique = true)]
        public int VehicleEntityId { get; set; }
        public virtual VehicleEntity Vehicle { get; set; }

        public VehicleImportInfomationEntity() { }
    }
}
