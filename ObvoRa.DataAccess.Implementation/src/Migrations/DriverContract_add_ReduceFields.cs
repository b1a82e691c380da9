namespace ObvoRa.DataAccess.Implementation.Migrations
{
	using System;
	using System.CodeDom.Compiler;
	using System.Data.Entity.Migrations;
	using System.Data.Entity.Migrations.Infrastructure;
	using System.Resources;
	
	[GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
	public sealed class DriverContract_add_ReduceFields : DbMigration, IMigrationMetadata
	{
		private readonly ResourceManager Resources = new ResourceManager(typeof(DriverContract_add_ReduceFields));
		
		string IMigrationMetadata.Id
		{
			get { return "202307061254278_DriverContract_add_ReduceFields"; }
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
			AddColumn("dbo.DriverContractEntities", "ReduceMonthRate", c => c.Boolean(nullable: false));
			AddColumn("dbo.DriverContractEntities", "ReduceAdditionForLaundry", c => c.Boolean(nullable: false));
			AddColumn("dbo.DriverContractEntities", "ReduceDeductionForSickLeave", c => c.Boolean(nullable: false));
			AddColumn("dbo.DriverContractEntities", "ReduceDeductionForLeave", c => c.Boolean(nullable: false));
			AddColumn("dbo.DriverContractEntities", "ReduceDeductionForNotPaidLeave", c => c.Boolean(nullable: false));
			AddColumn("dbo.DriverContractEntities", "ReduceContractDataForSickLeave", c => c.Boolean(nullable: false));
			AddColumn("dbo.DriverContractEntities", "ReduceContractDataForLeave", c => c.Boolean(nullable: false));
			AddColumn("dbo.DriverContractEntities", "ReduceContractDataForNotPaidLeave", c => c.Boolean(nullable: false));
		}
		
		public override void Down()
		{
			DropColumn("dbo.DriverContractEntities", "ReduceContractDataForNotPaidLeave");
			DropColumn("dbo.DriverContractEntities", "ReduceContractDataForLeave");
			DropColumn("dbo.DriverContractEntities", "ReduceContractDataForSickLeave");
			DropColumn("dbo.DriverContractEntities", "ReduceDeductionForNotPaidLeave");
			DropColumn("dbo.DriverContractEntities", "ReduceDeductionForLeave");
			DropColumn("dbo.DriverContractEntities", "ReduceDeductionForSickLeave");
			DropColumn("dbo.DriverContractEntities", "ReduceAdditionForLaundry");
			DropColumn("dbo.DriverContractEntities", "ReduceMonthRate");
		}
	}
}
