namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.0-30225")]
    public sealed partial class Init : DbMigration, IMigrationMetadata
    {
        [Serializable()]
        private sealed partial class ss
        {
            internal ColumnModel[] BuildColumns1(ColumnBuilder c)
            {
                return new ColumnModel[]
                {
                    c.Int(nullable: false, identity: true),
                    c.String(nullable: false, maxLength: 16),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                    c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                    c.String(maxLength: 40),
                    c.String(maxLength: 40),
                    c.Int(nullable: false),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                };
            }

            internal ColumnModel[] BuildColumns2(ColumnBuilder c)
            {
                return new ColumnModel[]
                {
                    c.Int(nullable: false, identity: true),
                    c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    c.Int(nullable: false),
                    c.Int(nullable: false),
                    c.Int(nullable: false),
                    c.Int(nullable: false),
                    c.Boolean(nullable: false),
                    c.Boolean(nullable: false),
                    c.Boolean(nullable: false),
                    c.Int(nullable: false),
                    c.Int(),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                };
            }

            internal ColumnModel[] BuildColumns3(ColumnBuilder c)
            {
                return new ColumnModel[]
                {
                    c.Int(nullable: false, identity: true),
                    c.String(maxLength: 13),
                    c.Int(nullable: false),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                    c.String(maxLength: 13),
                    c.String(maxLength: 13),
                    c.Int(nullable: false),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                };
            }

            internal ColumnModel[] BuildColumns4(ColumnBuilder c)
            {
                return new ColumnModel[]
                {
                    c.Int(nullable: false, identity: true),
                    c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    c.Int(nullable: false),
                    c.Int(nullable: false),
                    c.Int(nullable: false),
                    c.Boolean(nullable: false),
                    c.Boolean(nullable: false),
                    c.Boolean(nullable: false),
                    c.Int(),
                    c.Int(nullable: false),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                };
            }

            internal ColumnModel[] BuildColumns5(ColumnBuilder c)
            {
                return new ColumnModel[]
                {
                    c.Int(nullable: false, identity: true),
                    c.Int(nullable: false),
                    c.Int(nullable: false),
                    c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    c.Int(),
                    c.Int(nullable: false),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                };
            }

            internal ColumnModel[] BuildColumns6(ColumnBuilder c)
            {
                return new ColumnModel[]
                {
                    c.Int(nullable: false, identity: true),
                    c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    c.Int(),
                    c.Int(nullable: false),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                };
            }

            internal ColumnModel[] BuildColumns7(ColumnBuilder c)
            {
                return new ColumnModel[]
                {
                    c.Int(nullable: false, identity: true),
                    c.Int(nullable: false),
                    c.Int(nullable: false),
                    c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    c.Int(),
                    c.Int(nullable: false),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                    c.DateTime(precision: 7, storeType: "datetime2"),
                };
            }
        }
    }
}
