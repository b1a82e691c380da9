/*
 * Replaces the primary key column of the operation log table with a new non-nullable bigint
 * identity column; Down swaps it back the same way.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class OperationLogChange : DbMigration
    {
        /// <summary>
        /// The key is dropped before its column because a column in a primary key cannot be
        /// dropped. The added identity column gets newly generated values.
        /// </summary>
        public override void Up()
        {
            DropPrimaryKey("dbo.OperationLogEntities");
            DropColumn("dbo.OperationLogEntities", "OpertaionLogEntityId");
            AddColumn("dbo.OperationLogEntities", "OperationLogEntityId", c => c.Long(nullable: false, identity: true));
            AddPrimaryKey("dbo.OperationLogEntities", "OperationLogEntityId");
        }
        
        public override void Down()
        {
            DropPrimaryKey("dbo.OperationLogEntities");
            DropColumn("dbo.OperationLogEntities", "OperationLogEntityId");
            AddColumn("dbo.OperationLogEntities", "OpertaionLogEntityId", c => c.Long(nullable: false, identity: true));
            AddPrimaryKey("dbo.OperationLogEntities", "OpertaionLogEntityId");
        }
    }
}
