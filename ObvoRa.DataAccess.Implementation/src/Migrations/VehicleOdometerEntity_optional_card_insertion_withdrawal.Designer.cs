namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class VehicleOdometerEntity_optional_card_insertion_withdrawal : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(VehicleOdometerEntity_optional_card_insertion_withdrawal));
        
        string IMigrationMetadata.Id
        {
            get { return "202103261118403_VehicleOdometerEntity_optional_card_insertion_withdrawal"; }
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
