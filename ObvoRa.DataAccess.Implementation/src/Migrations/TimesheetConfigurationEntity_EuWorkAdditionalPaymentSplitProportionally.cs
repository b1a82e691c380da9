/*
 * Adds the required flag EuWorkAdditionalPaymentSplitProportionally to
 * dbo.TimesheetConfigurationEntities and turns it on for all existing rows; Down removes it.
 */
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class TimesheetConfigurationEntity_EuWorkAdditionalPaymentSplitProportionally : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "EuWorkAdditionalPaymentSplitProportionally", c => c.Boolean(nullable: false));
            // This runs after AddColumn and overrides the false default, so existing
            // configurations start with the flag set.
            Sql("Update dbo.TimesheetConfigurationEntities Set EuWorkAdditionalPaymentSplitProportionally = 1");
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetConfigurationEntities", "EuWorkAdditionalPaymentSplitProportionally");
        }
    }
}
