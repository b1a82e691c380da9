/*
 * Changes data only: on every driver contract row and every contract snapshot row whose
 * DriverQualificationsBelgium is below 16, it sets the value to 18. Down is empty, so a rollback
 * leaves the changed values in place.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class FixDriverContractBelgiumQualifications : DbMigration
    {
        public override void Up()
        {
            Sql("Update dbo.DriverContractEntities Set DriverQualificationsBelgium = 18 Where DriverQualificationsBelgium < 16");
            Sql("Update dbo.DriverContractSnapshotEntities Set DriverQualificationsBelgium = 18 Where DriverQualificationsBelgium < 16");
        }
        
        public override void Down()
        {
        }
    }
}
