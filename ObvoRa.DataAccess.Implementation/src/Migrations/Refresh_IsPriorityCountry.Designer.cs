namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class Refresh_IsPriorityCountry : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Refresh_IsPriorityCountry));
        
        string IMigrationMetadata.Id
        {
            get
            {
                return "201703201724270_Refresh_IsPriorityCountry";
            }
        }
        
        string IMigrationMetadata.Source
        {
            get
            {
                return null;
            }
        }
        
        string IMigrationMetadata.Target
        {
            get
            {
                return Resources.GetString("Target");
            }
        }
    }
}
