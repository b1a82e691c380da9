namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class FixInfiniteActivities : DbMigration
    {
        public override void Up()
        {
            this.Sql(@"IF (OBJECT_ID(N'[dbo].[UserModifiedDriverActivityEntities_OnModified]') IS NOT NULL)
                BEGIN
                    DISABLE TRIGGER [dbo].[UserModifiedDriverActivityEntities_OnModified] ON [dbo].[UserModifiedDriverActivityEntities]
                END");

            this.Sql("Insert Into ViolationsOutOfDateEntities (DriverEntityId) Select DriverEntityId From UserModifiedDriverActivityEntities Where EndTime = '9999-12-31 23:59:59.9999999' Or StartTime = '0001-01-01 00:00:00.0000000'");

            this.Sql("Delete From UserModifiedDriverActivityEntities Where EndTime = '9999-12-31 23:59:59.9999999' And StartTime = '0001-01-01 00:00:00.0000000'");
            this.Sql("Delete UserModifiedActivities From UserModifiedDriverActivityEntities As UserModifiedActivities Where EndTime = '9999-12-31 23:59:59.9999999' And StartTime = (Select Top 1 EndTime From MergedDriverActivityEntities As MergedActivities Inner Join DriverCardEntities As DriverCard On DriverCard.DriverCardEntityId = MergedActivities.DriverCardEntityId Where EndTime < '9999-12-31 23:59:59.9999999' And DriverEntityId = UserModifiedActivities.DriverEntityId Order By EndTime Desc)");

            this.Sql(@"Update UserModifiedActivities
                Set EndTime = (Select Top 1 EndTime From MergedDriverActivityEntities As MergedActivities Inner Join DriverCardEntities As DriverCard On DriverCard.DriverCardEntityId = MergedActivities.DriverCardEntityId  Where EndTime < '9999-12-31 23:59:59.9999999' And DriverEntityId = UserModifiedActivities.DriverEntityId Order By EndTime Desc)
                From UserModifiedDriverActivityEntities As UserModifiedActivities
                Where EndTime = '9999-12-31 23:59:59.9999999' And (Select Count(0) From MergedDriverActivityEntities As MergedActivities Inner Join DriverCardEntities As DriverCard On DriverCard.DriverCardEntityId = MergedActivities.DriverCardEntityId  Where DriverEntityId = UserModifiedActivities.DriverEntityId And EndTime < '9999-12-31 23:59:59.9999999') > 0
                ");

            this.Sql("Delete UserModifiedActivities From UserModifiedDriverActivityEntities As UserModifiedActivities Where StartTime = '0001-01-01 00:00:00.0000000' And EndTime = (Select Top 1 StartTime From MergedDriverActivityEntities As MergedActivities Inner Join DriverCardEntities As DriverCard On DriverCard.DriverCardEntityId = MergedActivities.DriverCardEntityId Where StartTime > '0001-01-01 00:00:00.0000000' And DriverEntityId = UserModifiedActivities.DriverEntityId Order By StartTime)");

            this.Sql(@"Update UserModifiedActivities
                Set StartTime = (Select Top 1 StartTime From MergedDriverActivityEntities As MergedActivities Inner Join DriverCardEntities As DriverCard On DriverCard.DriverCardEntityId = MergedActivities.DriverCardEntityId  Where StartTime > '0001-01-01 00:00:00.0000000' And DriverEntityId = UserModifiedActivities.DriverEntityId Order By StartTime)
                From UserModifiedDriverActivityEntities As UserModifiedActivities
                Where StartTime = '0001-01-01 00:00:00.0000000' And (Select Count(0) From MergedDriverActivityEntities As MergedActivities Inner Join DriverCardEntities As DriverCard On DriverCard.DriverCardEntityId = MergedActivities.DriverCardEntityId  Where DriverEntityId = UserModifiedActivities.DriverEntityId And StartTime > '0001-01-01 00:00:00.0000000') > 0
                ");

            this.Sql(@"IF (OBJECT_ID(N'[dbo].[UserModifiedDriverActivityEntities_OnModified]') IS NOT NULL)
                BEGIN
                    ENABLE TRIGGER [dbo].[UserModifiedDriverActivityEntities_OnModified] ON [dbo].[UserModifiedDriverActivityEntities]
                END");
        }
        
        public override void Down()
        {
        }
    }
}
