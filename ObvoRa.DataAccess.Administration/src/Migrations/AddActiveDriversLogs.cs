/*
 * Creates and removes the dbo.ActiveDriversLogs table through Entity Framework migrations. Up
 * builds the table with a database-generated long key and a lookup index on the company column,
 * and Down undoes both.
 */
namespace ObvoRa.DataAccess.Administration.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class AddActiveDriversLogs : DbMigration
    {
        /// <summary>
        /// Creates the log table. Only OperationDate, CreateDate, the string columns and the
        /// company key accept nulls; the others need values on every insert.
        /// </summary>
        public override void Up()
        {
            // The index on Company_CompanyConfigurationEntityId is not unique, and no foreign key
            // is declared, so many rows may share one company and a stored value is not checked
            // against any company table. _credentialType and _logType are plain ints, and the
            // schema sets no range for either.
            CreateTable(
                "dbo.ActiveDriversLogs",
                c => new
                    {
                        ActiveDriversLogId = c.Long(nullable: false, identity: true),
                        LogDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        IsAddOperation = c.Boolean(nullable: false),
                        DriverId = c.Long(nullable: false),
                        DriverName = c.String(),
                        _credentialType = c.Int(nullable: false),
                        ExpirationDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        _logType = c.Int(nullable: false),
                        SenderUserId = c.Long(nullable: false),
                        OperationDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        CreateDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        ReceiverPersonNumber = c.String(),
                        ReceiverCompanyName = c.String(),
                        Company_CompanyConfigurationEntityId = c.Long(),
                    })
                .PrimaryKey(t => t.ActiveDriversLogId)
                .Index(t => t.Company_CompanyConfigurationEntityId);
            
        }
        
        public override void Down()
        {
            // Drops the index before the table, in reverse of Up.
            DropIndex("dbo.ActiveDriversLogs", new[] { "Company_CompanyConfigurationEntityId" });
            // Every logged row is lost, and running Up again yields an empty table.
            DropTable("dbo.ActiveDriversLogs");
        }
    }
}
