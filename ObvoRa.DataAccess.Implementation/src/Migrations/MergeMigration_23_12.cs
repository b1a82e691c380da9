namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class MergeMigration_23_12 : DbMigration
    {
        /// <summary>
        /// Up and Down are empty, so this migration changes no schema or data.
        /// </summary>
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
