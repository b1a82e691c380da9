namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class Vehicle_add_new_date : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Vehicle_add_new_date));
        
        string IMigrationMetadata.Id
        {
            get { return "201706230733540_Vehicle_add_new_date"; }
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
