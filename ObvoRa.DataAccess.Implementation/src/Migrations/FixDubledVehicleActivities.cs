/*
 * An empty migration: Up and Down change no schema or data, so applying it only records its
 * history entry.
 */
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class FixDubledVehicleActivities : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
