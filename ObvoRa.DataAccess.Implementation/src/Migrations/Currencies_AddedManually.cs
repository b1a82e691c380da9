/*
 * Migration that adds a required boolean AddedManually column to dbo.CurrencyEntities; Down drops
 * the column, and every flag stored in it is lost.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Currencies_AddedManually : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CurrencyEntities", "AddedManually", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.CurrencyEntities", "AddedManually");
        }
    }
}
