/*
 * Up adds a nullable string column of unbounded length, ApplicationVersion, to
 * TimesheetPartEntities and leaves it null on existing rows; Down drops it with any stored values.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetPartEntity_add_ApplicationVersion : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetPartEntities", "ApplicationVersion", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetPartEntities", "ApplicationVersion");
        }
    }
}
