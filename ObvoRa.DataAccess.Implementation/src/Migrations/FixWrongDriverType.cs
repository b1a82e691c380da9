/*
 * Deletes user-modified driver activities whose Type is -1; Down is empty, so those rows are not
 * restored.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class FixWrongDriverType : DbMigration
    {
        public override void Up()
        {
	        Sql("Delete From UserModifiedDriverActivityEntities Where Type = -1");
        }
        
        public override void Down()
        {
        }
    }
}
