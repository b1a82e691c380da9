/*
 * Entity Framework migration that adds UserHolidayEntities, which stores dates against a user id,
 * and drops that table again when reverted.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_UserHolidayEntity : DbMigration
    {
        public override void Up()
        {
            // UserId is a plain nullable string with no foreign key or index, so the schema does
            // not tie it to any user table.
            CreateTable(
                "dbo.UserHolidayEntities",
                c => new
                    {
                        UserHolidayEntityId = c.Int(nullable: false, identity: true),
                        UserId = c.String(),
                        Date = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.UserHolidayEntityId);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.UserHolidayEntities");
        }
    }
}
