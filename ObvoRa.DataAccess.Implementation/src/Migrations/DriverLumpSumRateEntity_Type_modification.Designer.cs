using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;
using System.Data.Entity.Migrations.Model;
using System.Resources;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.0-30225")]
    public sealed class DriverLumpSumRateEntity_Type_modification : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DriverLumpSumRateEntity_Type_modification));

        string IMigrationMetadata.Id
        {
            get { return "201511130901313_DriverLumpSumRateEntity_Type_modification"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            AddColumn("dbo.DriverLumpSumRateEntities", "AmountValue", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.DriverLumpSumRateEntities", "TimeValue", c => c.Long());
            DropColumn("dbo.DriverLumpSumRateEntities", "Option");
            DropColumn("dbo.DriverLumpSumRateEntities", "Value");
        }
        
        public override void Down()
        {
            AddColumn("dbo.DriverLumpSumRateEntities", "Value", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.DriverLumpSumRateEntities", "Option", c => c.Int(nullable: false));
            DropColumn("dbo.DriverLumpSumRateEntities", "TimeValue");
            DropColumn("dbo.DriverLumpSumRateEntities", "AmountValue");
        }
    }
}
