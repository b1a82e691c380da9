/*
 * Up adds a required IsOutOfDate flag to dbo.TimesheetPartEntities and indexes it. Down drops the
 * index first, because SQL Server will not drop a column that an index still uses.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetPartEntity_add_IsOutOfDate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetPartEntities", "IsOutOfDate", c => c.Boolean(nullable: false));
            CreateIndex("dbo.TimesheetPartEntities", "IsOutOfDate");
        }
        
        public override void Down()
        {
            DropIndex("dbo.TimesheetPartEntities", new[] { "IsOutOfDate" });
            DropColumn("dbo.TimesheetPartEntities", "IsOutOfDate");
        }
    }
}
