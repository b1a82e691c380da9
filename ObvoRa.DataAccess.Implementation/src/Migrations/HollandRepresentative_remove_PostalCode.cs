/*
 * Drops the PostalCode column from the representative table on Up and re-adds it on Down.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class HollandRepresentative_remove_PostalCode : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.HollandRepresentativeEntities", "PostalCode");
        }
        
        public override void Down()
        {
            AddColumn("dbo.HollandRepresentativeEntities", "PostalCode", c => c.String());
        }
    }
}
