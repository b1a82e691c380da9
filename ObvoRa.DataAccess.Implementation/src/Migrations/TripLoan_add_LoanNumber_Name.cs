namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TripLoan_add_LoanNumber_Name : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TripLoanEntities", "LoanNumber", c => c.String());
            AddColumn("dbo.TripLoanEntities", "Name", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.TripLoanEntities", "Name");
            DropColumn("dbo.TripLoanEntities", "LoanNumber");
        }
    }
}
