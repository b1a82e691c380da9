using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class ContractSnapshot_add_new_fields : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ContractSnapshot_add_new_fields));

        string IMigrationMetadata.Id
        {
            get { return "202403111347461_ContractSnapshot_add_new_fields"; }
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
