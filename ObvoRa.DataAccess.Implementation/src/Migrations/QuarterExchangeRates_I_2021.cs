namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class QuarterExchangeRates_I_2021 : DbMigration
    {
        /// <summary>
        /// This migration changes nothing in either direction.
        /// </summary>
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
