namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class DayScheduleEntity_add_IsTypeModified : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DayScheduleEntity_add_IsTypeModified));
        
        string IMigrationMetadata.Id
        {
            get { return "201811152051075_DayScheduleEntity_add_IsTypeModified"; }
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
