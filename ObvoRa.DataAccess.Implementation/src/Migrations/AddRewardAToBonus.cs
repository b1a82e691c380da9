namespace ObvoRa.DataAccess.Implementation.Migrations
{
	using System;
	using System.CodeDom.Compiler;
	using System.Data.Entity.Migrations;
	using System.Data.Entity.Migrations.Infrastructure;
	using System.Resources;
	
	[GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
	public sealed class AddRewardAToBonus : DbMigration, IMigrationMetadata
	{
		private readonly ResourceManager Resources = new ResourceManager(typeof(AddRewardAToBonus));
		
		string IMigrationMetadata.Id
		{
			get { return "202305240619143_AddRewardAToBonus"; }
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
			AddColumn("dbo.DriverContractSnapshotEntities", "HomelandTaxResidence", c => c.Boolean(nullable: false));
			AddColumn("dbo.TimesheetConfigurationEntities", "AddRewardAToBonus", c => c.Boolean(nullable: false));
			AddColumn("dbo.TimesheetPartEntities", "AddRewardAToBonus", c => c.Boolean(nullable: false));
		}
		
		public override void Down()
		{
			DropColumn("dbo.TimesheetPartEntities", "AddRewardAToBonus");
			DropColumn("dbo.TimesheetConfigurationEntities", "AddRewardAToBonus");
			DropColumn("dbo.DriverContractSnapshotEntities", "HomelandTaxResidence");
		}
	}
}
