using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class add_TimesheetAdditionalBonusDefaultRatesEntity : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(add_TimesheetAdditionalBonusDefaultRatesEntity));
        string IMigrationMetadata.Id
        {
            get { return "201910211530103_add_TimesheetAdditionalBonusDefaultRatesEntity"; }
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
