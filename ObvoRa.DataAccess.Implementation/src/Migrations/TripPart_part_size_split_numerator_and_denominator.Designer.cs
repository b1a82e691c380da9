namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.0-30225")]
    public sealed partial class TripPart_part_size_split_numerator_and_denominator : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TripPart_part_size_split_numerator_and_denominator));
        
        string IMigrationMetadata.Id
        {
            get { return "201512031859578_TripPart_part_size_split_numerator_and_denominator"; }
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
