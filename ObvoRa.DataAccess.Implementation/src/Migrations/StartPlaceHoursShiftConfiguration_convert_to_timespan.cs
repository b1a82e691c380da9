/*
 * Rewrites the stored StartPlaceHoursShiftConfiguration value from a bare hour count to an h:mm:ss
 * string, for example '3' to '3:00:00'; Down undoes nothing.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations {
    using System.Data.Entity.Migrations;
    
    public partial class StartPlaceHoursShiftConfiguration_convert_to_timespan : DbMigration {
        public override void Up() {
            Sql("Update ConfigurationEntities Set Value = Value + ':00:00' Where Name = 'StartPlaceHoursShiftConfiguration'");
        }
        
        public override void Down() {
        }
    }
}
