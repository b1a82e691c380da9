#pragma warning disable 1591

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class CountryDictionaryEntity_add_priority_column : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CountryDictionaryEntity_add_priority_column));
        
        string IMigrationMetadata.Id
        {
            get { return "201605231943090_CountryDictionaryEntity_add_priority_column"; }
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
