/*
 * Adds the table that holds administration culture and theme settings. Up creates the table and
 * Down drops it, so each undoes the other.
 */
namespace ObvoRa.DataAccess.Administration.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AdministrationConfigurationEntity : DbMigration
    {
        public override void Up()
        {
            // The key is an int identity, unlike the long keys of the earlier tables. Culture and
            // Theme are nullable strings with no length limit, while both dates are required
            // datetime2(7) columns.
            CreateTable(
                "dbo.AdministrationConfigurationEntities",
                c => new
                    {
                        AdministrationConfigurationEntityId = c.Int(nullable: false, identity: true),
                        Culture = c.String(),
                        Theme = c.String(),
                        CreateDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        ModifyDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.AdministrationConfigurationEntityId);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.AdministrationConfigurationEntities");
        }
    }
}
