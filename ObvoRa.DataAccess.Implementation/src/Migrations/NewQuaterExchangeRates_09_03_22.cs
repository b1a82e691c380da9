/*
 * Empty migration: Up and Down change neither schema nor data, so applying it only records its Id.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class NewQuaterExchangeRates_09_03_22 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
