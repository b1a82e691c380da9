/*
 * Adds a nullable string Alias column to the country dictionary table, and Down drops it again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CountryDictionaryEntity_add_alias : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CountryDictionaryEntities", "Alias", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.CountryDictionaryEntities", "Alias");
        }
    }
}
