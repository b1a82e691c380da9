/*
 * Adds a required boolean IgnoreViolationCharge column to violations with no separate data update;
 * Down drops that column.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ViolationEntity_add_IgnoreViolationCharge : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ViolationEntities", "IgnoreViolationCharge", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ViolationEntities", "IgnoreViolationCharge");
        }
    }
}
