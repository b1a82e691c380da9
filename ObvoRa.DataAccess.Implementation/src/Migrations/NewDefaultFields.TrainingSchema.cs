/*
 * Adds four required string columns (Created, Creator, LastChanged and LastChanger) to each of six
 * tables when migrating up, and removes the same twenty-four columns when migrating down. The
 * migration runner calls Up or Down, and the metadata half of this partial class supplies the Id
 * and the Target model snapshot that identify this step.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class NewDefaultFields : DbMigration
    {
        /// <summary>
        /// Applies the schema change. Every table gets the same four columns in the same order, so
        /// all six tables end up with a matching set of columns.
        /// </summary>
        public override void Up()
        {
            // All four columns are non-nullable strings. That includes Created and LastChanged, so
            // those values are stored as text rather than as a date type.
            AddColumn("dbo.Events", "Created", c => c.String(nullable: false));
            AddColumn("dbo.Events", "Creator", c => c.String(nullable: false));
            AddColumn("dbo.Events", "LastChanged", c => c.String(nullable: false));
            AddColumn("dbo.Events", "LastChanger", c => c.String(nullable: false));
            AddColumn("dbo.Mails", "Created", c => c.String(nullable: false));
            AddColumn("dbo.Mails", "Creator", c => c.String(nullable: false));
            AddColumn("dbo.Mails", "LastChanged", c => c.String(nullable: false));
            AddColumn("dbo.Mails", "LastChanger", c => c.String(nullable: false));
            AddColumn("dbo.Roles", "Created", c => c.String(nullable: false));
            AddColumn("dbo.Roles", "Creator", c => c.String(nullable: false));
            AddColumn("dbo.Roles", "LastChanged", c => c.String(nullable: false));
            AddColumn("dbo.Roles", "LastChanger", c => c.String(nullable: false));
            AddColumn("dbo.SpecializedTrainings", "Created", c => c.String(nullable: false));
            AddColumn("dbo.SpecializedTrainings", "Creator", c => c.String(nullable: false));
            AddColumn("dbo.SpecializedTrainings", "LastChanged", c => c.String(nullable: false));
            AddColumn("dbo.SpecializedTrainings", "LastChanger", c => c.String(nullable: false));
            AddColumn("dbo.Statuses", "Created", c => c.String(nullable: false));
            AddColumn("dbo.Statuses", "Creator", c => c.String(nullable: false));
            AddColumn("dbo.Statuses", "LastChanged", c => c.String(nullable: false));
            AddColumn("dbo.Statuses", "LastChanger", c => c.String(nullable: false));
            AddColumn("dbo.Workouts", "Created", c => c.String(nullable: false));
            AddColumn("dbo.Workouts", "Creator", c => c.String(nullable: false));
            AddColumn("dbo.Workouts", "LastChanged", c => c.String(nullable: false));
            AddColumn("dbo.Workouts", "LastChanger", c => c.String(nullable: false));
        }
        
        /// <summary>
        /// Reverses Up by dropping all twenty-four columns, one table at a time in the opposite
        /// table order. Any values written into these columns are lost, and no other column or
        /// table is touched.
        /// </summary>
        public override void Down()
        {
            // Within each table the columns are dropped in the reverse of the order Up added them,
            // so Down mirrors Up line for line.
            DropColumn("dbo.Workouts", "LastChanger");
            DropColumn("dbo.Workouts", "LastChanged");
            DropColumn("dbo.Workouts", "Creator");
            DropColumn("dbo.Workouts", "Created");
            DropColumn("dbo.Statuses", "LastChanger");
            DropColumn("dbo.Statuses", "LastChanged");
            DropColumn("dbo.Statuses", "Creator");
            DropColumn("dbo.Statuses", "Created");
            DropColumn("dbo.SpecializedTrainings", "LastChanger");
            DropColumn("dbo.SpecializedTrainings", "LastChanged");
            DropColumn("dbo.SpecializedTrainings", "Creator");
            DropColumn("dbo.SpecializedTrainings", "Created");
            DropColumn("dbo.Roles", "LastChanger");
            DropColumn("dbo.Roles", "LastChanged");
            DropColumn("dbo.Roles", "Creator");
            DropColumn("dbo.Roles", "Created");
            DropColumn("dbo.Mails", "LastChanger");
            DropColumn("dbo.Mails", "LastChanged");
            DropColumn("dbo.Mails", "Creator");
            DropColumn("dbo.Mails", "Created");
            DropColumn("dbo.Events", "LastChanger");
            DropColumn("dbo.Events", "LastChanged");
            DropColumn("dbo.Events", "Creator");
            DropColumn("dbo.Events", "Created");
        }
    }
}
