/*
 * Adds a non-null ManualEntry boolean to TachographChartActivityEntities, filling existing rows
 * with false; Down drops it and loses the stored values.
 */
using System;
using System.Data.Entity.Migrations;
 
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class TachographChartActivityEntity_add_manualEntry : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TachographChartActivityEntities", "ManualEntry", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TachographChartActivityEntities", "ManualEntry");
        }
    }
}
