/*
 * Up and Down are empty, so applying this migration alters no table, only migration history.
 */
using System.Data.Entity.Migrations;
    
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class NewQuarterRates_II_2024 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
