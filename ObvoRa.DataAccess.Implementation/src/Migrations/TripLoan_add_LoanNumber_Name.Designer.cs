namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class TripLoan_add_LoanNumber_Name : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TripLoan_add_LoanNumber_Name));
        
        string IMigrationMetadata.Id
        {
            get { return "202103121114591_TripLoan_add_LoanNumber_Name"; }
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
