/*
 * Sets two trip days-count configuration values to '0' when their matching days-type value is 31
 * or less; each SQL batch checks and updates one pair on its own.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class FixTripDaysCountConfiguration : DbMigration
    {
        public override void Up()
        {
            // Example: a type value of '31' zeroes the count and '32' leaves it. A missing type
            // row gives NULL, so nothing changes. A non-numeric Value makes Convert raise an
            // error.
            Sql(@"If (Select Convert(int, Value) From ConfigurationEntities Where Name = 'TripCurrencyTableDaysTypeConfiguration') <= 31 AND (Select Count(0) From ConfigurationEntities Where Name = 'TripCurrencyTableDaysCountConfiguration') > 0
            Begin
                Update ConfigurationEntities Set Value = '0' Where Name = 'TripCurrencyTableDaysCountConfiguration'
            End");

            Sql(@"If (Select Convert(int, Value) From ConfigurationEntities Where Name = 'TripCalculationDateDaysTypeConfiguration') <= 31 AND (Select Count(0) From ConfigurationEntities Where Name = 'TripCalculationDateDaysCountConfiguration') > 0
            Begin
                Update ConfigurationEntities Set Value = '0' Where Name = 'TripCalculationDateDaysCountConfiguration'
            End");
        }
        
        /// <summary>
        /// Down is empty, so a rollback leaves the zeroed values in place.
        /// </summary>
        public override void Down()
        {
        }
    }
}
