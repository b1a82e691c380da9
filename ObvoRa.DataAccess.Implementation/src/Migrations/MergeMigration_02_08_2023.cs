using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class MergeMigration_02_08_2023 : DbMigration
    {
        /// <summary>
        /// Changes no schema; applying it only records this migration as run.
        /// </summary>
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
