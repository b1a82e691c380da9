namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class TimesheetConfiguration_MapActivitiesForMinimalWork : DbMigration
    {
        /// <summary>
        /// Adds the required boolean column MapActivitiesForMinimalWork to
        /// TimesheetConfigurationEntities. The column default of true fills existing rows, and Down
        /// drops the column along with its values.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "MapActivitiesForMinimalWork", c => c.Boolean(nullable: false, defaultValue: true));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetConfigurationEntities", "MapActivitiesForMinimalWork");
        }
    }
}
