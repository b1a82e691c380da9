/*
 * Renames the country row with NationId 38 to Niderlandy and puts Holandia in front of its
 * existing Alias.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Holland_To_Netherlands : DbMigration
    {
        public override void Up()
        {
            // Has to run before the next statement: a non-empty Alias 'X' becomes ', X' and then
            // 'Holandia, X', while an empty Alias becomes just 'Holandia'.
            Sql("Update CountryDictionaryEntities Set Alias = ', ' + Alias Where NationId = 38 And LEN(Alias) > 0");
            Sql("Update CountryDictionaryEntities Set Alias = 'Holandia' + Alias, CountryName = 'Niderlandy' Where NationId = 38");
        }
        
        public override void Down()
        {
        }
    }
}
