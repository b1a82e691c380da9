namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class TripEntity_add_SettlementMonth : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TripEntity_add_SettlementMonth));
        
        string IMigrationMetadata.Id
        {
            get { return "201710191305445_TripEntity_add_SettlementMonth"; }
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
