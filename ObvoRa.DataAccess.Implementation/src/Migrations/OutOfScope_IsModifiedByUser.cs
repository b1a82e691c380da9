/*
 * Adds a required boolean IsModifiedByUser column to the UserModifiedOutOfScopeEntities table on
 * upgrade and drops it again on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class OutOfScope_IsModifiedByUser : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.UserModifiedOutOfScopeEntities", "IsModifiedByUser", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Dropping the column discards every stored flag.
            DropColumn("dbo.UserModifiedOutOfScopeEntities", "IsModifiedByUser");
        }
    }
}
