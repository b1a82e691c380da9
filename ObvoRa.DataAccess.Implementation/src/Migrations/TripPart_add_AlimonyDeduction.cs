/*
 * A migration that adds a required decimal AlimonyDeduction column to TripPartEntities and removes
 * it on rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TripPart_add_AlimonyDeduction : DbMigration
    {
        public override void Up()
        {
            // Precision 18 and scale 2 allow 16 digits before the point and 2 after, for example
            // 1234.56.
            AddColumn("dbo.TripPartEntities", "AlimonyDeduction", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TripPartEntities", "AlimonyDeduction");
        }
    }
}
