/*
 * Schema migration that adds a required boolean IsMultiCurrency column to dbo.TripEntities when
 * applied and removes it when rolled back.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.SqlTypes;
    
    public partial class TripEntity_add_IsMultiCurrency : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TripEntities", "IsMultiCurrency", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Table and column names must match those in Up exactly, or rollback fails.
            DropColumn("dbo.TripEntities", "IsMultiCurrency");
        }
    }
}
