/*
 * Creates dbo.ESSSecrets, which holds required OxmApp and Secret strings and is keyed by
 * TimeStamp; Down drops the table and all its rows.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    
    public partial class add_ess_secret : DbMigration
    {
        public override void Up()
        {
            // Because TimeStamp is the primary key, two rows cannot share one timestamp, and the
            // second insert with the same value fails.
            CreateTable(
                "dbo.ESSSecrets",
                c => new
                    {
                        TimeStamp = c.DateTime(nullable: false, precision: 7),
                        OxmApp = c.String(nullable: false),
                        Secret = c.String(nullable: false),
                    })
                .PrimaryKey(t => t.TimeStamp);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.ESSSecrets");
        }
    }
}
