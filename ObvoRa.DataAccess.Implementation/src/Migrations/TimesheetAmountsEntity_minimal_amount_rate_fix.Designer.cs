namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.0-30225")]
    public sealed partial class TimesheetAmountsEntity_minimal_amount_rate_fix : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TimesheetAmountsEntity_minimal_amount_rate_fix));
        
        string IMigrationMetadata.Id
        {
            get { return "201602281031218_TimesheetAmountsEntity_minimal_amount_rate_fix"; }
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
