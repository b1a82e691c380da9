/*
 * Creates the initial administration schema: a users table and a company configuration table, each
 * with a long identity key and required datetime2 create and modify dates. Down undoes Up in
 * reverse order, dropping the indexes before their tables.
 */
namespace ObvoRa.DataAccess.Administration.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Init : DbMigration
    {
        public override void Up()
        {
            // Login is required and capped at 50 characters under a unique index, so two users can
            // never share a login.
            CreateTable(
                "dbo.UserEntities",
                c => new
                    {
                        UserEntityId = c.Long(nullable: false, identity: true),
                        Role = c.Int(nullable: false),
                        Login = c.String(nullable: false, maxLength: 50),
                        Password = c.String(),
                        PasswordSalt = c.String(),
                        Name = c.String(),
                        FilterSortProfile = c.String(),
                        CreateDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        ModifyDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.UserEntityId)
                .Index(t => t.Login, unique: true);
            
            // Both name columns are capped at 450 characters, which keeps each unique index key
            // within SQL Server's 900-byte limit for nvarchar. UniqueIdentifier is nullable, and
            // its unique index admits at most one null.
            CreateTable(
                "dbo.CompanyConfigurationEntities",
                c => new
                    {
                        CompanyConfigurationEntityId = c.Long(nullable: false, identity: true),
                        CompanyName = c.String(nullable: false, maxLength: 450),
                        UniqueIdentifier = c.String(maxLength: 450),
                        Description = c.String(nullable: false),
                        CreateDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        ModifyDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.CompanyConfigurationEntityId)
                .Index(t => t.CompanyName, unique: true)
                .Index(t => t.UniqueIdentifier, unique: true);
            
        }
        
        public override void Down()
        {
            DropIndex("dbo.CompanyConfigurationEntities", new[] { "UniqueIdentifier" });
            DropIndex("dbo.CompanyConfigurationEntities", new[] { "CompanyName" });
            DropIndex("dbo.UserEntities", new[] { "Login" });
            // The two tables have no foreign key between them, so their drop order does not
            // matter.
            DropTable("dbo.CompanyConfigurationEntities");
            DropTable("dbo.UserEntities");
        }
    }
}
