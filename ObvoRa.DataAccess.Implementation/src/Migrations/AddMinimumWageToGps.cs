/*
 * Adds a non-nullable boolean IsMinimalWages column to GpsDataEntities on upgrade, and Down drops
 * that same column again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddMinimumWageToGps : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.GpsDataEntities", "IsMinimalWages", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.GpsDataEntities", "IsMinimalWages");
        }
    }
}
