namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class VehicleUsed_delete_broken_records : DbMigration
    {
        /// <summary>
        /// Only rows whose OdometerEnd is exactly 16777215 are removed. No other column is checked.
        /// </summary>
        public override void Up()
        {
            //Delete used vehicle wher OdometerEnd = 16777215  Max Tacho & Driver actually deleted
            Sql("Delete VehiclesUsedEntities Where OdometerEnd = 16777215");
        }
        
        public override void Down()
        {
        }
    }
}
