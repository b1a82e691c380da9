/*
 * Adds five director detail columns to the driver France document table and removes them on
 * downgrade. Four are nullable strings, while the birthday is a required datetime2 column.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverFranceDocumentDirector : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverFranceDocumentEntities", "DirectorName", c => c.String());
            AddColumn("dbo.DriverFranceDocumentEntities", "DirectorFirstName", c => c.String());
            // A datetime2 column with precision 7 covers the full range and 100 ns resolution of a
            // .NET DateTime. Unlike the string columns, this column is not nullable.
            AddColumn("dbo.DriverFranceDocumentEntities", "DirectorBirthday", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverFranceDocumentEntities", "DirectorBirthPlace", c => c.String());
            AddColumn("dbo.DriverFranceDocumentEntities", "DirectorOthers", c => c.String());
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse of the order in which Up added them.
            DropColumn("dbo.DriverFranceDocumentEntities", "DirectorOthers");
            DropColumn("dbo.DriverFranceDocumentEntities", "DirectorBirthPlace");
            DropColumn("dbo.DriverFranceDocumentEntities", "DirectorBirthday");
            DropColumn("dbo.DriverFranceDocumentEntities", "DirectorFirstName");
            DropColumn("dbo.DriverFranceDocumentEntities", "DirectorName");
        }
    }
}
