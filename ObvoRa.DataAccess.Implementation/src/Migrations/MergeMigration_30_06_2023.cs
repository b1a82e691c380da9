namespace ObvoRa.DataAccess.Implementation.Migrations
{
	using System.CodeDom.Compiler;
	using System.Data.Entity.Migrations;
	using System.Data.Entity.Migrations.Infrastructure;
	using System.Resources;
	
	[GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
	public sealed class MergeMigration_30_06_2023 : DbMigration, IMigrationMetadata
	{
		private readonly ResourceManager Resources = new ResourceManager(typeof(MergeMigration_30_06_2023));
		
		string IMigrationMetadata.Id
		{
			get { return "202306292338088_MergeMigration_30_06_2023"; }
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
		}
		
		public override void Down()
		{
		}
	}
}
