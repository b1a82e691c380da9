namespace ObvoRa.DataAccess.Implementation.Migrations
{
	using System.CodeDom.Compiler;
	using System.Data.Entity.Migrations;
	using System.Data.Entity.Migrations.Infrastructure;
	using System.Resources;
	
	[GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
	public sealed class TimesheetConfiguration_add_ShortBreakType : DbMigration, IMigrationMetadata
	{
		private readonly ResourceManager Resources = new ResourceManager(typeof(TimesheetConfiguration_add_ShortBreakType));
		
		string IMigrationMetadata.Id
		{
			get { return "202305051252131_TimesheetConfiguration_add_ShortBreakType"; }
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
			AddColumn("dbo.TimesheetConfigurationEntities", "ShortBreakType", c => c.Int(false));
		}
		
		public override void Down()
		{
			DropColumn("dbo.TimesheetConfigurationEntities", "ShortBreakType");
		}
	}
}
