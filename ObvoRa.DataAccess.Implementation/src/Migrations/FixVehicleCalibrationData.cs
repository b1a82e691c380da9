/*
 * Sets four date columns of VehicleIdentificationEntities to null wherever the stored value is
 * later than 2106-01-01, and leaves earlier values unchanged.
 */
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class FixVehicleCalibrationData : DbMigration
    {
        public override void Up()
        {
            // Each column gets its own statement, so a row keeps its in-range dates even when
            // another of its columns is cleared.
            Sql("Update [VehicleIdentificationEntities] Set NextCalibrationDate = null Where NextCalibrationDate > '2106-01-01'");
            Sql("Update [VehicleIdentificationEntities] Set EquipmentCurrentDateTime = null Where EquipmentCurrentDateTime > '2106-01-01'");
            Sql("Update [VehicleIdentificationEntities] Set PreviousDownloadTime = null Where PreviousDownloadTime > '2106-01-01'");
            Sql("Update [VehicleIdentificationEntities] Set CalibrationDate = null Where CalibrationDate > '2106-01-01'");
        }
        
        /// <summary>
        /// Down is empty, so the nulled dates are not restored.
        /// </summary>
        public override void Down()
        {
        }
    }
}
