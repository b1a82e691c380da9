namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class Driver_add_DriverIdCard : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Driver_add_DriverIdCard));
        
        string IMigrationMetadata.Id
        {
            get { return "202202081122481_Driver_add_DriverIdCard"; }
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
