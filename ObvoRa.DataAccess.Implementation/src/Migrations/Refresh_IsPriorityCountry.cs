/*
 * Up sets IsPriorityCountry to 1 for a fixed list of NationId values. Down is empty, so rolling
 * back leaves those flags set.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Refresh_IsPriorityCountry : DbMigration
    {
        public override void Up()
        {
            Sql("Update dbo.CountryDictionaryEntities Set IsPriorityCountry = 1 Where NationId In (1, 6, 7, 8, 9, 10, 12, 13, 14, 15, 16, 17, 18, 21, 24, 25, 26, 30, 31, 32, 37, 38, 39, 40, 41, 43, 44, 45, 49, 52)");
        }
        
        public override void Down()
        {
        }
    }
}
