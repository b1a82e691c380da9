namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class DriverCard_add_CardIssuingNationCode : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DriverCard_add_CardIssuingNationCode));
        
        string IMigrationMetadata.Id
        {
            get { return "201803030917463_DriverCard_add_CardIssuingNationCode"; }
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
