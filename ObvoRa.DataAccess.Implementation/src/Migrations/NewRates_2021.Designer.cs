namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class NewRates_2021 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(NewRates_2021));
        
        string IMigrationMetadata.Id
        {
            get { return "202102022235136_NewRates_2021"; }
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
