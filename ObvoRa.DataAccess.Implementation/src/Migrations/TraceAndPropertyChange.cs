/*
 * Renames the Id key columns of the trace and property tables to TraceEntityId and
 * PropertyEntityId, and rebuilds both primary keys and the foreign key from property to trace
 * around the rename. Down puts the keys back on columns named Id.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TraceAndPropertyChange : DbMigration
    {
        /// <summary>
        /// The foreign key depends on the trace primary key, so it is dropped first and added back
        /// last, once both keys exist on the renamed columns. With cascadeDelete, deleting a trace
        /// also deletes its property rows.
        /// </summary>
        public override void Up()
        {
            DropForeignKey("dbo.PropertyEntities", "TraceEntityId", "dbo.TraceEntities");
            DropPrimaryKey("dbo.TraceEntities");
            DropPrimaryKey("dbo.PropertyEntities");
            // Renaming keeps every existing identity value, so the property rows still point at
            // their traces.
            RenameColumn("dbo.TraceEntities", "Id", "TraceEntityId");
            RenameColumn("dbo.PropertyEntities", "Id", "PropertyEntityId");
            AddPrimaryKey("dbo.TraceEntities", "TraceEntityId");
            AddPrimaryKey("dbo.PropertyEntities", "PropertyEntityId");
            AddForeignKey("dbo.PropertyEntities", "TraceEntityId", "dbo.TraceEntities", "TraceEntityId", cascadeDelete: true);
        }
        
        /// <summary>
        /// Down does not rename the columns back. It adds new identity Id columns and drops the
        /// renamed ones, so the Id values are freshly generated.
        /// </summary>
        public override void Down()
        {
            AddColumn("dbo.PropertyEntities", "Id", c => c.Int(nullable: false, identity: true));
            AddColumn("dbo.TraceEntities", "Id", c => c.Int(nullable: false, identity: true));
            DropForeignKey("dbo.PropertyEntities", "TraceEntityId", "dbo.TraceEntities");
            DropPrimaryKey("dbo.PropertyEntities");
            DropPrimaryKey("dbo.TraceEntities");
            DropColumn("dbo.PropertyEntities", "PropertyEntityId");
            DropColumn("dbo.TraceEntities", "TraceEntityId");
            AddPrimaryKey("dbo.PropertyEntities", "Id");
            AddPrimaryKey("dbo.TraceEntities", "Id");
            AddForeignKey("dbo.PropertyEntities", "TraceEntityId", "dbo.TraceEntities", "Id", cascadeDelete: true);
        }
    }
}
