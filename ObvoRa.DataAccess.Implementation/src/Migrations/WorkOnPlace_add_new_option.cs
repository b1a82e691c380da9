/*
 * Rewrites the stored PlaceChangeAsWorkConfiguration setting from boolean text to option names,
 * False becoming No and True becoming Always; Down is empty, so reverting keeps the new values.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;

    public partial class WorkOnPlace_add_new_option : DbMigration
    {
        public override void Up()
        {
            Sql("Update ConfigurationEntities Set Value = 'No' Where Value = 'False' And Name = 'PlaceChangeAsWorkConfiguration'");
            Sql("Update ConfigurationEntities Set Value = 'Always' Where Value = 'True' And Name = 'PlaceChangeAsWorkConfiguration'");
        }
        
        public override void Down()
        {
        }
    }
}
