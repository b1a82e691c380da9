namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class FixFirstDenmarkRate : DbMigration
    {
        /// <summary>
        /// Applying or reverting this migration makes no schema or data changes.
        /// </summary>
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
