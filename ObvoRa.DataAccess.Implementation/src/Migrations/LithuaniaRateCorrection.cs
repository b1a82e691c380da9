namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class LithuaniaRateCorrection : DbMigration
    {
        public override void Up()
        {
            Sql(@"IF (SELECT Count(0) FROM TripAllowanceEntities WHERE CountryId = 63 And DateFrom = '2022-11-29' And AllowanceAccomodationRate = 32.5) = 1
            BEGIN
                UPDATE TripAllowanceEntities SET AllowanceAccomodationRate = 37.5 WHERE CountryId = 63 And DateFrom = '2022-11-29'
            END");
        }
        
        public override void Down()
        {
        }
    }
}
