/*
 * Makes the driver link on ActiveDriverLogEntities optional and copies each linked driver's Name
 * and Surname into new DriverName and DriverSurname columns on the log row. Down restores the
 * required link and drops both columns.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ActiveDriverLog_add_name_and_surname : DbMigration
    {
        public override void Up()
        {
            // SQL Server cannot alter a column that an index depends on, so the DriverEntityId
            // index is dropped here and recreated after the column change.
            DropIndex("dbo.ActiveDriverLogEntities", new[] { "DriverEntityId" });
            AddColumn("dbo.ActiveDriverLogEntities", "DriverName", c => c.String());
            AddColumn("dbo.ActiveDriverLogEntities", "DriverSurname", c => c.String());
            AlterColumn("dbo.ActiveDriverLogEntities", "DriverEntityId", c => c.Int());
            CreateIndex("dbo.ActiveDriverLogEntities", "DriverEntityId");
            // Runs after the columns exist. Log rows with a null or unmatched DriverEntityId find
            // no driver in the inner join and keep null names.
            Sql(@"Update Logs
                Set Logs.DriverName = Drivers.Name, Logs.DriverSurname = Drivers.Surname
                From ActiveDriverLogEntities Logs
                Inner Join DriverEntities As Drivers On Drivers.DriverEntityId = Logs.DriverEntityId ");
        }
        
        public override void Down()
        {
            DropIndex("dbo.ActiveDriverLogEntities", new[] { "DriverEntityId" });
            // This needs every log row to still hold a DriverEntityId, because the column becomes
            // non-nullable again.
            AlterColumn("dbo.ActiveDriverLogEntities", "DriverEntityId", c => c.Int(nullable: false));
            DropColumn("dbo.ActiveDriverLogEntities", "DriverSurname");
            DropColumn("dbo.ActiveDriverLogEntities", "DriverName");
            CreateIndex("dbo.ActiveDriverLogEntities", "DriverEntityId");
        }
    }
}
