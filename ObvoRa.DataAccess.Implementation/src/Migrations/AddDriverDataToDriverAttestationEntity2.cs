/*
 * Makes the Birthday and WorkStartDate columns from AddDriverDataToDriverAttestationEntity
 * nullable, keeping datetime2 with precision 7; Down restores the non-nullable definition.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddDriverDataToDriverAttestationEntity2 : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.DriverAttestationEntities", "Birthday", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AlterColumn("dbo.DriverAttestationEntities", "WorkStartDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
        }
        
        /// <summary>
        /// Setting nullable: false again fails in SQL Server if any row holds NULL in either column
        /// by then.
        /// </summary>
        public override void Down()
        {
            AlterColumn("dbo.DriverAttestationEntities", "WorkStartDate", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AlterColumn("dbo.DriverAttestationEntities", "Birthday", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
        }
    }
}
