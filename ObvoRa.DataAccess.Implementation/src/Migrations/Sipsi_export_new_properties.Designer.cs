namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class Sipsi_export_new_properties : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Sipsi_export_new_properties));

        string IMigrationMetadata.Id
        {
            get { return "201907221541128_Sipsi_export_new_properties"; }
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
