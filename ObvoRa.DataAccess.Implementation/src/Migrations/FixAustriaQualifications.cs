namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class FixAustriaQualifications : DbMigration
    {
        public override void Up()
        {
            this.Sql("Update DriverContractEntities Set DriverQualificationsAustria = 9 Where DriverQualificationsAustria = 0");
            this.Sql("Update DriverContractSnapshotEntities Set DriverQualificationsAustria = 9 Where DriverQualificationsAustria = 0");
        }
        
        public override void Down()
        {
        }
    }
}
