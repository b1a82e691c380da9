namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.0-30225")]
    public sealed partial class Trips_currency_display_priority : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Trips_currency_display_priority));
        
        string IMigrationMetadata.Id
        {
            get { return "201512131354401_Trips_currency_display_priority"; }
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
