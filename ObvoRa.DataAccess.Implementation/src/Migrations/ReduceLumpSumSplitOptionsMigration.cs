/*
 * For each existing Type 0 lump-sum option row, adds rows of Types 1 through 7 for the same driver
 * contract.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
	using System;
	using System.Data.Entity.Migrations;

	public partial class ReduceLumpSumSplitOptionsMigration : DbMigration
	{
		public override void Up()
		{
			// Each statement selects only Type 0 rows and inserts a non-zero type, so the seven
			// inserts never pick up each other's rows; a contract with one Type 0 row ends with
			// eight rows, Types 0 to 7.
			Sql("INSERT INTO DriverLumpSumOptionEntities (Type, DriverContractEntityId) SELECT 1, DriverContractEntityId FROM DriverLumpSumOptionEntities WHERE Type = 0");
			Sql("INSERT INTO DriverLumpSumOptionEntities (Type, DriverContractEntityId) SELECT 2, DriverContractEntityId FROM DriverLumpSumOptionEntities WHERE Type = 0");
			Sql("INSERT INTO DriverLumpSumOptionEntities (Type, DriverContractEntityId) SELECT 3, DriverContractEntityId FROM DriverLumpSumOptionEntities WHERE Type = 0");
			Sql("INSERT INTO DriverLumpSumOptionEntities (Type, DriverContractEntityId) SELECT 4, DriverContractEntityId FROM DriverLumpSumOptionEntities WHERE Type = 0");
			Sql("INSERT INTO DriverLumpSumOptionEntities (Type, DriverContractEntityId) SELECT 5, DriverContractEntityId FROM DriverLumpSumOptionEntities WHERE Type = 0");
			Sql("INSERT INTO DriverLumpSumOptionEntities (Type, DriverContractEntityId) SELECT 6, DriverContractEntityId FROM DriverLumpSumOptionEntities WHERE Type = 0");
			// A contract with two Type 0 rows receives two rows of each new type.
			Sql("INSERT INTO DriverLumpSumOptionEntities (Type, DriverContractEntityId) SELECT 7, DriverContractEntityId FROM DriverLumpSumOptionEntities WHERE Type = 0");
		}

		public override void Down()
		{
		}
	}
}
