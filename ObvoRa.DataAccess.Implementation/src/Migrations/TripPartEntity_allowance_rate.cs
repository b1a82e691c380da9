/*
 * Replaces the reference from a trip part to an allowance row with a copy of that allowance's
 * rate, stored directly on the part.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TripPartEntity_allowance_rate : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.TripPartEntities", "AllowanceRateId", "dbo.TripAllowanceEntities");
            DropIndex("dbo.TripPartEntities", new[] { "AllowanceRateId" });
            // The rate is copied by value, so later edits to an allowance row no longer affect
            // existing parts.
            AddColumn("dbo.TripPartEntities", "AllowanceRate", c => c.Decimal(nullable: false, precision: 18, scale: 2));

            // INNER JOIN updates only parts whose AllowanceRateId matches an allowance row. Parts
            // with a null or unmatched id are left unchanged.
            Sql(@"UPDATE part
                  SET part.AllowanceRate = allowance.AllowanceRate
                  FROM TripPartEntities AS part
                  INNER JOIN TripAllowanceEntities AS allowance ON part.AllowanceRateId = allowance.TripAllowanceEntityId");

            DropColumn("dbo.TripPartEntities", "AllowanceRateId");
        }
        
        public override void Down()
        {
            // The id column is restored as nullable with no values. The link to allowances is not
            // rebuilt from the copied rates.
            AddColumn("dbo.TripPartEntities", "AllowanceRateId", c => c.Int());
            DropColumn("dbo.TripPartEntities", "AllowanceRate");
            CreateIndex("dbo.TripPartEntities", "AllowanceRateId");
            AddForeignKey("dbo.TripPartEntities", "AllowanceRateId", "dbo.TripAllowanceEntities", "TripAllowanceEntityId");
        }
    }
}
