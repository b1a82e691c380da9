/*
 * Makes the TimeTo column of ActivityToEventMappingsConfigurationEntities nullable on upgrade and
 * turns it back into a non-nullable column on downgrade, with time precision 7 both ways.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class ActivityToEventMappingsConfigurationEntity_TimeTo_nullable : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.ActivityToEventMappingsConfigurationEntities", "TimeTo", c => c.Time(precision: 7));
        }
        
        public override void Down()
        {
            // Rolling back fails while any row still holds a null TimeTo, because the column
            // cannot become non-nullable with nulls present.
            AlterColumn("dbo.ActivityToEventMappingsConfigurationEntities", "TimeTo", c => c.Time(nullable: false, precision: 7));
        }
    }
}
