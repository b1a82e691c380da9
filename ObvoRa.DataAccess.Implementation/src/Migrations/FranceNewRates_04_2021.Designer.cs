namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class FranceNewRates_04_2021 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FranceNewRates_04_2021));
        
        string IMigrationMetadata.Id
        {
            get { return "202104202140589_FranceNewRates_04_2021"; }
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
