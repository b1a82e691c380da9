namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.0-30225")]
    public sealed partial class DriverContractEntity_personal_schedule_mode : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DriverContractEntity_personal_schedule_mode));
        
        string IMigrationMetadata.Id
        {
            get { return "201603081537559_DriverContractEntity_personal_schedule_mode"; }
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
