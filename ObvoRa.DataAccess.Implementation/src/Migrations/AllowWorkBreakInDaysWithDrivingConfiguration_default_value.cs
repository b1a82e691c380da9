namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class AllowWorkBreakInDaysWithDrivingConfiguration_default_value : DbMigration
    {
        public override void Up()
        {
            Sql(@"If (Select Top 1 Version From DatabaseVersionEntities Order by Version Desc) < '2.2.85.0' And (Select GetDate()) < '2023-01-01' And (Select Count(0) From ConfigurationEntities Where Name = 'AllowWorkBreakInDaysWithDrivingConfiguration') <= 0 Begin
                    Insert Into ConfigurationEntities (Name, Value, CustomerId) Values ('AllowWorkBreakInDaysWithDrivingConfiguration', 'False', 0)
                End");
        }
        
        public override void Down()
        {
        }
    }
}
