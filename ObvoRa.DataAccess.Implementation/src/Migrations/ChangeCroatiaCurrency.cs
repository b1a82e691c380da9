/*
 * Points the country dictionary row for one NationId at a different CurrencyId. Down is empty, so
 * rolling back keeps the new value.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ChangeCroatiaCurrency : DbMigration
    {
        public override void Up()
        {
            Sql("Update dbo.CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 25");
        }
        
        public override void Down()
        {
        }
    }
}
