/*
 * Adds a required integer WeekWorkTimeHours column to driver contracts and fills it from each
 * contract's two WorkTime parts.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class DriverContractEntity_add_WeekWorkTimeHours : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "WeekWorkTimeHours", c => c.Int(nullable: false));
			// Example: parts 1 and 1 give 40, while parts 1 and 2 give 39.
			Sql("Update DriverContractEntities Set WeekWorkTimeHours = 40 Where WorkTimeNumeratorPart = WorkTimeDenominatorPart");
			// Rows where either part is null match neither statement and keep the column default.
			Sql("Update DriverContractEntities Set WeekWorkTimeHours = 39 Where WorkTimeNumeratorPart <> WorkTimeDenominatorPart");
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractEntities", "WeekWorkTimeHours");
        }
    }
}
