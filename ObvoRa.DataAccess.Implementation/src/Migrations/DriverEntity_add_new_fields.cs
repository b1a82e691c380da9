/*
 * Adds nullable permit details to dbo.DriverEntities: a start date, an expiration date and an
 * issuing authority for both work and residence permits. Down removes the same six columns in
 * reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverEntity_add_new_fields : DbMigration
    {
        /// <summary>
        /// No default is supplied, so existing driver rows get NULL in each new column.
        /// </summary>
        public override void Up()
        {
            // datetime2 with precision 7 keeps the full 100-nanosecond resolution of a .NET
            // DateTime.
            AddColumn("dbo.DriverEntities", "WorkPermitStartDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverEntities", "WorkPermitExpirationDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
            // A String with no maximum length gives an unbounded text column.
            AddColumn("dbo.DriverEntities", "WorkPermitIssuingAuthority", c => c.String());
            AddColumn("dbo.DriverEntities", "ResidencePermitStartDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverEntities", "ResidencePermitExpirationDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverEntities", "ResidencePermitIssuingAuthority", c => c.String());
        }
        
        /// <summary>
        /// Any permit dates or authorities already stored are lost.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.DriverEntities", "ResidencePermitIssuingAuthority");
            DropColumn("dbo.DriverEntities", "ResidencePermitExpirationDate");
            DropColumn("dbo.DriverEntities", "ResidencePermitStartDate");
            DropColumn("dbo.DriverEntities", "WorkPermitIssuingAuthority");
            DropColumn("dbo.DriverEntities", "WorkPermitExpirationDate");
            DropColumn("dbo.DriverEntities", "WorkPermitStartDate");
        }
    }
}
