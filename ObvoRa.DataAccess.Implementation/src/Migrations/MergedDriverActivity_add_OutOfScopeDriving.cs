/*
 * Adds a non-nullable boolean OutOfScopeDriving column to MergedDriverActivityEntities and drops
 * two indexes on that table if they exist; Down removes only the column.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MergedDriverActivity_add_OutOfScopeDriving : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MergedDriverActivityEntities", "OutOfScopeDriving", c => c.Boolean(nullable: false));
            // The IF EXISTS check on sysindexes matches by index name only and lets Up run whether
            // or not the index is present.
            Sql(@"IF EXISTS (SELECT name FROM sysindexes WHERE name = 'IX_MergedDriverActivityEntities_ManualEntry_DriverCardEntityId_StartTime_EndTime')
                  DROP INDEX IX_MergedDriverActivityEntities_ManualEntry_DriverCardEntityId_StartTime_EndTime On dbo.MergedDriverActivityEntities");
            // The same guarded drop, here for the index whose name does not include ManualEntry.
            Sql(@"IF EXISTS (SELECT name FROM sysindexes WHERE name = 'IX_MergedDriverActivityEntities_DriverCardEntityId_StartTime_EndTime')
                  DROP INDEX IX_MergedDriverActivityEntities_DriverCardEntityId_StartTime_EndTime On dbo.MergedDriverActivityEntities");
        }
        
        public override void Down()
        {
            DropColumn("dbo.MergedDriverActivityEntities", "OutOfScopeDriving");
        }
    }
}
