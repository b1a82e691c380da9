/*
 * Creates dbo.OperationLogEntities, which holds operation type, page name and user name, and Down
 * drops the table again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class OperationLogEntity_add : DbMigration
    {
        public override void Up()
        {
            // The key is a database-generated bigint identity. The three string columns are
            // created as nullable nvarchar(max) because no length or nullability is given.
            CreateTable(
                "dbo.OperationLogEntities",
                c => new
                    {
                        OpertaionLogEntityId = c.Long(nullable: false, identity: true),
                        OperationType = c.String(),
                        PageName = c.String(),
                        UserName = c.String(),
                    })
                .PrimaryKey(t => t.OpertaionLogEntityId);
            
        }
        
        public override void Down()
        {
            // Dropping the table deletes every logged row.
            DropTable("dbo.OperationLogEntities");
        }
    }
}
