/*
 * Adds a required IsPriorityCountry flag, defaulting to false, to CountryDictionaryEntities and
 * sets it for a fixed list of NationId values; Down drops the column.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CountryDictionaryEntity_add_priority_column : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CountryDictionaryEntities", "IsPriorityCountry", c => c.Boolean(nullable: false, defaultValue: false));
            // Runs after AddColumn, so every row outside the list keeps false.
            Sql("Update dbo.CountryDictionaryEntities Set IsPriorityCountry = 1 Where NationId In (1, 6, 7, 8, 9, 10, 12, 13, 14, 15, 16, 17, 18, 21, 24, 25, 26, 30, 31, 32, 37, 38, 39, 40, 41, 43, 44, 45, 49, 52)");
        }
        
        public override void Down()
        {
            DropColumn("dbo.CountryDictionaryEntities", "IsPriorityCountry");
        }
    }
}
