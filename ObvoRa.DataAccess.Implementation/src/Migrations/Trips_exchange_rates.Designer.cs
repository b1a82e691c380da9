namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class Trips_exchange_rates : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Trips_exchange_rates));
        
        string IMigrationMetadata.Id
        {
            get { return "201605102102459_Trips_exchange_rates"; }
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
