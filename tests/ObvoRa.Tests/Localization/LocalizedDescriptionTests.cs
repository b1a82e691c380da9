/*
 * Checks that GetDescription on a VehicleType value returns its text from the localization
 * resources, once against a fixed string and once against the resource property itself.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Helpers;
using ObvoRa.Localization.Properties;
using Xunit;

namespace ObvoRa.Tests.Localization
{
    public class LocalizedDescriptionTests
    {
        [Fact]
        public void EnumValueDescriptionComesFromTheResources()
        {
            Assert.Equal("Autobus", VehicleType.Bus.GetDescription());
            Assert.Equal(Resources.VehicleTypeAbove35Ton, VehicleType.Above35Ton.GetDescription());
        }
    }
}
