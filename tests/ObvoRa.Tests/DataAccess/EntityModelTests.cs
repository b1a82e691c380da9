/*
 * Checks that both EF contexts from TestDatabase build their models. Each model is written as EDMX
 * text and searched for entity set, table and column names, which needs no database.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Xml;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Implementation;
using Xunit;

namespace ObvoRa.Tests.DataAccess
{
    public class EntityModelTests
    {
        /// <summary>
        /// The XmlWriter is closed by the using block before ToString, so all of the XML is
        /// flushed. The context is disposed here, so each call needs a fresh one.
        /// </summary>
        private static string WriteEdmx(DbContext context)
        {
            var writer = new StringWriter();
            using (var xml = XmlWriter.Create(writer))
            {
                EdmxWriter.WriteEdmx(context, xml);
            }
            context.Dispose();
            return writer.ToString();
        }

        [Fact]
        public void TachoContextModelMapsTheEntitiesToTheirTables()
        {
            var edmx = WriteEdmx(new TestDatabase().CreateContext());

            Assert.Contains("EntitySet Name=\"DriverEntities\"", edmx);
            Assert.Contains("Name=\"DriverCardEntities\"", edmx);
            // These are the join tables of the two many-to-many relations.
            Assert.Contains("Table=\"TimesheetScheduleTemplateEntityDriverEntities\"", edmx);
            Assert.Contains("Table=\"VehiclesGroupEntityVehicleEntity\"", edmx);
            Assert.Contains("Property Name=\"RowVersion\" Type=\"rowversion\"", edmx);
        }

        [Fact]
        public void AdministrationContextModelHoldsTheAdministrationTables()
        {
            // The administration CreateContext is an explicit interface implementation in
            // TestDatabase, so it is reachable only through this interface type.
            ITachoDbContextFactory<AdministrationTachoContext> factory = new TestDatabase();
            var edmx = WriteEdmx(factory.CreateContext());

            Assert.Contains("Name=\"UserEntities\"", edmx);
            Assert.Contains("Name=\"CompanyConfigurationEntities\"", edmx);
            Assert.Contains("Name=\"ActiveDriversLogs\"", edmx);
        }
    }
}
