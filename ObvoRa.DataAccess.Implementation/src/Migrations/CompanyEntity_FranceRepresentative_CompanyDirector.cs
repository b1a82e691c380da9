/*
 * Moves company director and France representative details out of columns on dbo.CompanyEntities
 * into two new tables. Each company is linked to them through a nullable foreign key column. Up
 * creates the tables and uses raw SQL to copy each company row's values into them. It then adds
 * and fills the link columns and finally drops the old columns. Down removes the new tables, keys
 * and indexes, re-creates the old columns and puts the country foreign keys back on
 * CompanyEntities.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CompanyEntity_FranceRepresentative_CompanyDirector : DbMigration
    {
        public override void Up()
        {
            // The country foreign keys and their indexes are dropped first. SQL Server will not
            // drop DirectorBirthCountryId and DirectorCountryId at the end of Up while a
            // constraint or index still depends on them. The same two references are re-created on
            // the new director table below.
            DropForeignKey("dbo.CompanyEntities", "DirectorBirthCountryId", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.CompanyEntities", "DirectorCountryId", "dbo.CountryDictionaryEntities");
            DropIndex("dbo.CompanyEntities", new[] { "DirectorBirthCountryId" });
            DropIndex("dbo.CompanyEntities", new[] { "DirectorCountryId" });
            // The director table repeats the old company columns and adds CustomerId, DirectorSex
            // and the audit columns. Both country references use cascadeDelete false, so SQL
            // Server rejects deleting a country row that a director still points at.
            CreateTable(
                "dbo.CompanyDirectorEntities",
                c => new
                    {
                        CompanyDirectorEntityId = c.Int(nullable: false, identity: true),
                        DirectorSurname = c.String(),
                        DirectorFirstName = c.String(),
                        DirectorBirthday = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        DirectorBirthPlace = c.String(),
                        DirectorAddress = c.String(),
                        DirectorCity = c.String(),
                        DirectorPostalCode = c.String(),
                        DirectorBirthCountryId = c.Int(),
                        DirectorCountryId = c.Int(),
                        CustomerId = c.Int(nullable: false),
                        DirectorSex = c.Short(nullable: false),
                        InactiveSinceTimestamp = c.DateTime(precision: 7, storeType: "datetime2"),
                        LastModificationTimestamp = c.DateTime(precision: 7, storeType: "datetime2"),
                        LastModifierEmployee = c.String(),
                        LastModifierMachineName = c.String(),
                    })
                .PrimaryKey(t => t.CompanyDirectorEntityId)
                .ForeignKey("dbo.CountryDictionaryEntities", t => t.DirectorBirthCountryId, cascadeDelete: false)
                .ForeignKey("dbo.CountryDictionaryEntities", t => t.DirectorCountryId, cascadeDelete: false)
                .Index(t => t.DirectorBirthCountryId)
                .Index(t => t.DirectorCountryId);
            
            // The representative table has no foreign keys of its own; companies point at it
            // through FranceRepresentativeEntityId, which is added further down.
            CreateTable(
                "dbo.FranceRepresentativeEntities",
                c => new
                    {
                        FranceRepresentativeEntityId = c.Int(nullable: false, identity: true),
                        FranceRepresentativeDocumentLocation = c.Short(nullable: false),
                        FranceRepresentativeCompanyName = c.String(),
                        FranceRepresentativeAddress = c.String(),
                        FranceRepresentativePostalCode = c.String(),
                        FranceRepresentativeCity = c.String(),
                        FranceRepresentativeEmail = c.String(),
                        FranceRepresentativePhone = c.String(),
                        FranceRepresentativeSiretNumber = c.String(),
                        CustomerId = c.Int(nullable: false),
                        InactiveSinceTimestamp = c.DateTime(precision: 7, storeType: "datetime2"),
                        LastModificationTimestamp = c.DateTime(precision: 7, storeType: "datetime2"),
                        LastModifierEmployee = c.String(),
                        LastModifierMachineName = c.String(),
                    })
                .PrimaryKey(t => t.FranceRepresentativeEntityId);
            
            // Copies one representative row for each company row. The identity key is left out so
            // SQL Server numbers the new rows. CustomerId has no source column and is NOT NULL, so
            // it gets the constant 0. Example: three companies give three representative rows,
            // even where a company's representative columns are all NULL.
            Sql(@"INSERT INTO FranceRepresentativeEntities (
                    FranceRepresentativeDocumentLocation,
                    FranceRepresentativeCompanyName,
                    FranceRepresentativeAddress,
                    FranceRepresentativePostalCode,
                    FranceRepresentativeCity,
                    FranceRepresentativeEmail,
                    FranceRepresentativePhone,
                    FranceRepresentativeSiretNumber,
                    CustomerId
                    )
                SELECT                    
                    FranceRepresentativeDocumentLocation,
                    FranceRepresentativeCompanyName,
                    FranceRepresentativeAddress,
                    FranceRepresentativePostalCode,
                    FranceRepresentativeCity,
                    FranceRepresentativeEmail,
                    FranceRepresentativePhone,
                    FranceRepresentativeSiretNumber,
                    0
                FROM CompanyEntities");

            // Does the same copy for directors. CustomerId and DirectorSex have no matching
            // columns on CompanyEntities and are NOT NULL, so both are set to 0. This must run
            // while the old Director columns still exist, because the SELECT reads them.
            Sql(@"INSERT INTO CompanyDirectorEntities (
                    DirectorSurname,
                    DirectorFirstName,
                    DirectorBirthday,
                    DirectorBirthPlace,
                    DirectorAddress,
                    DirectorCity,
                    DirectorPostalCode,
                    DirectorBirthCountryId,
                    DirectorCountryId,
                    CustomerId,
                    DirectorSex)
                SELECT                    
                    DirectorSurname,
                    DirectorFirstName,
                    DirectorBirthday,
                    DirectorBirthPlace,
                    DirectorAddress,
                    DirectorCity,
                    DirectorPostalCode,
                    DirectorBirthCountryId,
                    DirectorCountryId,
                    0,
                    0
                FROM CompanyEntities");

            // The link columns are nullable ints, so adding them to a table that already holds
            // rows succeeds and leaves every row NULL until the two updates below set a value.
            AddColumn("dbo.CompanyEntities", "CompanyDirectorEntityId", c => c.Int());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeEntityId", c => c.Int());

            Sql("UPDATE CompanyEntities SET CompanyDirectorEntityId = (SELECT TOP 1 CompanyDirectorEntityId FROM CompanyDirectorEntities)");
            Sql("UPDATE CompanyEntities SET FranceRepresentativeEntityId = (SELECT TOP 1 FranceRepresentativeEntityId FROM FranceRepresentativeEntities)");

            // The index and foreign keys are added only after the link columns are filled. This
            // way the constraint check on existing rows sees only NULL or key values read from the
            // new tables themselves.
            CreateIndex("dbo.CompanyEntities", "CompanyDirectorEntityId");
            CreateIndex("dbo.CompanyEntities", "FranceRepresentativeEntityId");
            AddForeignKey("dbo.CompanyEntities", "CompanyDirectorEntityId", "dbo.CompanyDirectorEntities", "CompanyDirectorEntityId");
            AddForeignKey("dbo.CompanyEntities", "FranceRepresentativeEntityId", "dbo.FranceRepresentativeEntities", "FranceRepresentativeEntityId");
            // The old columns are dropped last, after both INSERT ... SELECT statements have read
            // them. Moving any of these drops above those statements would make the copy fail on a
            // missing column.
            DropColumn("dbo.CompanyEntities", "DirectorSurname");
            DropColumn("dbo.CompanyEntities", "DirectorFirstName");
            DropColumn("dbo.CompanyEntities", "DirectorBirthday");
            DropColumn("dbo.CompanyEntities", "DirectorBirthPlace");
            DropColumn("dbo.CompanyEntities", "DirectorAddress");
            DropColumn("dbo.CompanyEntities", "DirectorCity");
            DropColumn("dbo.CompanyEntities", "DirectorPostalCode");
            DropColumn("dbo.CompanyEntities", "DirectorBirthCountryId");
            DropColumn("dbo.CompanyEntities", "DirectorCountryId");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeDocumentLocation");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeCompanyName");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeAddress");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativePostalCode");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeCity");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeEmail");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativePhone");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeSiretNumber");
        }
        
        /// <summary>
        /// Undoes Up's schema changes in roughly the opposite order.
        /// </summary>
        public override void Down()
        {
            // The old columns are re-added first. DirectorBirthday and
            // FranceRepresentativeDocumentLocation come back as NOT NULL, with the same types they
            // are declared with in Up's new tables.
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeSiretNumber", c => c.String());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativePhone", c => c.String());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeEmail", c => c.String());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeCity", c => c.String());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativePostalCode", c => c.String());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeAddress", c => c.String());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeCompanyName", c => c.String());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeDocumentLocation", c => c.Short(nullable: false));
            AddColumn("dbo.CompanyEntities", "DirectorCountryId", c => c.Int());
            AddColumn("dbo.CompanyEntities", "DirectorBirthCountryId", c => c.Int());
            AddColumn("dbo.CompanyEntities", "DirectorPostalCode", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorCity", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorAddress", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorBirthPlace", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorBirthday", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AddColumn("dbo.CompanyEntities", "DirectorFirstName", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorSurname", c => c.String());
            // The foreign keys and indexes that involve the new tables or the link columns are
            // removed before those columns and tables are dropped. SQL Server will not drop a
            // table that a foreign key still references, nor a column that an index or constraint
            // uses.
            DropForeignKey("dbo.CompanyEntities", "FranceRepresentativeEntityId", "dbo.FranceRepresentativeEntities");
            DropForeignKey("dbo.CompanyEntities", "CompanyDirectorEntityId", "dbo.CompanyDirectorEntities");
            DropForeignKey("dbo.CompanyDirectorEntities", "DirectorCountryId", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.CompanyDirectorEntities", "DirectorBirthCountryId", "dbo.CountryDictionaryEntities");
            DropIndex("dbo.CompanyDirectorEntities", new[] { "DirectorCountryId" });
            DropIndex("dbo.CompanyDirectorEntities", new[] { "DirectorBirthCountryId" });
            DropIndex("dbo.CompanyEntities", new[] { "FranceRepresentativeEntityId" });
            DropIndex("dbo.CompanyEntities", new[] { "CompanyDirectorEntityId" });
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeEntityId");
            DropColumn("dbo.CompanyEntities", "CompanyDirectorEntityId");
            DropTable("dbo.FranceRepresentativeEntities");
            DropTable("dbo.CompanyDirectorEntities");

            // The country indexes and foreign keys go back onto CompanyEntities only after their
            // columns exist again. Both point at CountryDictionaryEntityId without cascading
            // deletes, matching the constraints Up dropped.
            CreateIndex("dbo.CompanyEntities", "DirectorCountryId");
            CreateIndex("dbo.CompanyEntities", "DirectorBirthCountryId");
            AddForeignKey("dbo.CompanyEntities", "DirectorCountryId", "dbo.CountryDictionaryEntities", "CountryDictionaryEntityId", cascadeDelete: false);
            AddForeignKey("dbo.CompanyEntities", "DirectorBirthCountryId", "dbo.CountryDictionaryEntities", "CountryDictionaryEntityId", cascadeDelete: false);
        }
    }
}
