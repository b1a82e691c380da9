namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class CountryDictionaryEntity_add_CountryCode : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CountryDictionaryEntity_add_CountryCode));
        
        string IMigrationMetadata.Id
        {
            get { return "201706211412445_CountryDictionaryEntity_add_CountryCode"; }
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
