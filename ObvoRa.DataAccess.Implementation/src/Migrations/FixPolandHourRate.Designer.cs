namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class FixPolandHourRate : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FixPolandHourRate));
        
        string IMigrationMetadata.Id
        {
            get { return "202401031012463_FixPolandHourRate"; }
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
