using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class NewQuarterRates_II_2024 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(NewQuarterRates_II_2024));

        string IMigrationMetadata.Id
        {
            get { return "202403291123342_NewQuarterRates_II_2024"; }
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
