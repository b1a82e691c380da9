/*
 * Up adds four non-nullable contract columns (a flag and an amount for each of two items) and five
 * nullable decimal columns on timesheet parts, then seeds both contract amounts. Down drops every
 * added column in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AdditionDeduction_new_fields : DbMigration
    {
        public override void Up()
        {
            // Non-nullable, so every existing contract row must receive a value as the column is
            // added; the Sql step below sets only the amounts, never this flag.
            AddColumn("dbo.DriverContractEntities", "IsAdditionForLaundryEnabled", c => c.Boolean(nullable: false));
            AddColumn("dbo.DriverContractEntities", "AdditionForLaundry", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.DriverContractEntities", "IsDeductionForMedicalInsuranceEnabled", c => c.Boolean(nullable: false));
            AddColumn("dbo.DriverContractEntities", "DeductionForMedicalInsurance", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // Nullable, unlike the contract columns, so existing timesheet parts keep NULL here
            // until written.
            AddColumn("dbo.TimesheetPartEntities", "Tax", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetPartEntities", "Ppk", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetPartEntities", "BailiffDeductionAmount", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetPartEntities", "DeductionAmount", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetPartEntities", "AdditionAmount", c => c.Decimal(precision: 18, scale: 2));
            // Must run after the AddColumn calls because it names the new columns; with no WHERE
            // clause every contract gets 15 and 120, whatever its flags hold.
            Sql("Update dbo.DriverContractEntities Set AdditionForLaundry = 15, DeductionForMedicalInsurance = 120");
        }
        
        public override void Down()
        {
            // Rolling back deletes these values; a later Up reseeds only the contract amounts.
            DropColumn("dbo.TimesheetPartEntities", "AdditionAmount");
            DropColumn("dbo.TimesheetPartEntities", "DeductionAmount");
            DropColumn("dbo.TimesheetPartEntities", "BailiffDeductionAmount");
            DropColumn("dbo.TimesheetPartEntities", "Ppk");
            DropColumn("dbo.TimesheetPartEntities", "Tax");
            DropColumn("dbo.DriverContractEntities", "DeductionForMedicalInsurance");
            DropColumn("dbo.DriverContractEntities", "IsDeductionForMedicalInsuranceEnabled");
            DropColumn("dbo.DriverContractEntities", "AdditionForLaundry");
            DropColumn("dbo.DriverContractEntities", "IsAdditionForLaundryEnabled");
        }
    }
}
