namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class Currencies_AddedManually : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Currencies_AddedManually));
        
        string IMigrationMetadata.Id
        {
            get { return "201608231759586_Currencies_AddedManually"; }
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
