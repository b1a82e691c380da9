using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class MinimalConfigurationEntity_add_IncludeAdditionForDayOvertime : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MinimalConfigurationEntity_add_IncludeAdditionForDayOvertime));
        string IMigrationMetadata.Id
        {
            get { return "201911042054122_MinimalConfigurationEntity_add_IncludeAdditionForDayOvertime"; }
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
