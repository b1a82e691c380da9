namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class DriverContractEntity_add_SkipAllowanceAndAccommodationForMinimalAmount : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DriverContractEntity_add_SkipAllowanceAndAccommodationForMinimalAmount));
        
        string IMigrationMetadata.Id
        {
            get { return "201711301419357_DriverContractEntity_add_SkipAllowanceAndAccommodationForMinimalAmount"; }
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
