using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class MinimalCountryRateConfiguration_add_IncludeAdditionForWeekOvertime : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MinimalCountryRateConfiguration_add_IncludeAdditionForWeekOvertime));
        string IMigrationMetadata.Id
        {
            get { return "201910301620387_MinimalCountryRateConfiguration_add_IncludeAdditionForWeekOvertime"; }
        }
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
