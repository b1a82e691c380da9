/*
 * Swaps DaysOfLeave and DaysOfOverdueLeave in each DriverContractEntities row; Down does not undo
 * it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class DaysOfLeaveFix : DbMigration
    {
        public override void Up()
        {
            // Order matters: with 10 and 3, leave becomes 13, then overdue becomes 13-3=10, then
            // leave becomes 13-10=3.
            Sql("Update DriverContractEntities Set DaysOfLeave = DaysOfLeave + DaysOfOverdueLeave");
            Sql("Update DriverContractEntities Set DaysOfOverdueLeave = DaysOfLeave - DaysOfOverdueLeave");
            Sql("Update DriverContractEntities Set DaysOfLeave = DaysOfLeave - DaysOfOverdueLeave");
        }
        
        public override void Down()
        {
        }
    }
}
