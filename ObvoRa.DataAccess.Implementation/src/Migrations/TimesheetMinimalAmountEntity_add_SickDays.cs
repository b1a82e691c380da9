/*
 * Up adds a non-nullable SickDays int column to TimesheetMinimalAmountEntities, and existing rows
 * get 0; Down drops the column and its values.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetMinimalAmountEntity_add_SickDays : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetMinimalAmountEntities", "SickDays", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetMinimalAmountEntities", "SickDays");
        }
    }
}
