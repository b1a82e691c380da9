/*
 * Adds a CalculateDutyInCivilLawAgreement flag column to driver contracts; Down removes it again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverContract_add_CalculateDutyInCivilLawAgreement : DbMigration
    {
        public override void Up()
        {
            // Every existing contract gets false, which the non-nullable column needs for rows
            // already stored.
            AddColumn("dbo.DriverContractEntities", "CalculateDutyInCivilLawAgreement", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractEntities", "CalculateDutyInCivilLawAgreement");
        }
    }
}
