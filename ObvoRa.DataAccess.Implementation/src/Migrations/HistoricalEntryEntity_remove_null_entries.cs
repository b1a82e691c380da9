/*
 * Up deletes every historical entry whose EntryValue is null.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class HistoricalEntryEntity_remove_null_entries : DbMigration
    {
        public override void Up()
        {
			Sql("Delete From HistoricalEntryEntities Where EntryValue is Null");
        }
        
        /// <summary>
        /// Down is empty, so the deleted rows are not restored.
        /// </summary>
        public override void Down()
        {
        }
    }
}
