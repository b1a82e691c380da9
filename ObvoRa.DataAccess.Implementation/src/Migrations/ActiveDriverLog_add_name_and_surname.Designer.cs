namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class ActiveDriverLog_add_name_and_surname : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ActiveDriverLog_add_name_and_surname));
        
        string IMigrationMetadata.Id
        {
            get { return "202302220701143_ActiveDriverLog_add_name_and_surname"; }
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
