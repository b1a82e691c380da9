namespace ObvoRa.DataAccess.Implementation.Migrations
{
	using System;
	using System.CodeDom.Compiler;
	using System.Data.Entity.Migrations;
	using System.Data.Entity.Migrations.Infrastructure;
	using System.Resources;
	
	[GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
	public sealed class AddIsProToActiveDriversLog : DbMigration, IMigrationMetadata
	{
		private readonly ResourceManager Resources = new ResourceManager(typeof(AddIsProToActiveDriversLog));
		
		string IMigrationMetadata.Id
		{
			get { return "202305091238520_AddIsProToActiveDriversLog"; }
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
			AddColumn("dbo.ActiveDriverLogEntities", "IsPro", c => c.Boolean(nullable: false));
		}
		
		public override void Down()
		{
			DropColumn("dbo.ActiveDriverLogEntities", "IsPro");
		}
	}
}
