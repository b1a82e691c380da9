/*
 * Up and Down are both empty, so applying or reverting this migration changes no schema or data.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class DenmarkMinimalRates : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
