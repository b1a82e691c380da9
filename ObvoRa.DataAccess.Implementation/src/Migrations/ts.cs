/*
 * Adds a required DateRecorded timestamp to dbo.TachoDataPoints; Down drops the column and every
 * value stored in it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ts : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TachoDataPoints", "DateRecorded", c => c.DateTime(nullable: false, precision: 7));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TachoDataPoints", "DateRecorded");
        }
    }
}
