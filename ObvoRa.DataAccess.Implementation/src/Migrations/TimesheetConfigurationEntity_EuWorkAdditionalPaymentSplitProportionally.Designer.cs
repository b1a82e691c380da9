namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class TimesheetConfigurationEntity_EuWorkAdditionalPaymentSplitProportionally : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TimesheetConfigurationEntity_EuWorkAdditionalPaymentSplitProportionally));
        
        string IMigrationMetadata.Id
        {
            get { return "201801291213310_TimesheetConfigurationEntity_EuWorkAdditionalPaymentSplitProportionally"; }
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
