/*
 * Migration that adds a required boolean IsTransit column to dbo.TripItemEntities; reverting it
 * drops the column and every flag stored in it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TripItemEntity_add_is_transit : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TripItemEntities", "IsTransit", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TripItemEntities", "IsTransit");
        }
    }
}
