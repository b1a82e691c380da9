using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using ObvoRa.DataAccess.Entities;
using ObvoRa.Localization.Properties;
using Xunit;

namespace ObvoRa.Tests.Localization
{
    public class LocalizedDescriptionTests
    {
        // Reads the description the way 004's EnumExtensions.GetDescription does: the field's
        // DescriptionAttribute, here a LocalizedDescriptionAttribute over typeof(Resources).
        private static string Describe(Enum value)
        {
            var attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        [Fact]
        public void EnumValueDescriptionComesFromTheResources()
        {
            Assert.Equal("Autobus", Describe(VehicleType.Bus));
            Assert.Equal(Resources.VehicleTypeAbove35Ton, Describe(VehicleType.Above35Ton));
        }

        [Fact]
        public void EveryResourcePropertyHasText()
        {
            var empty = typeof(Resources).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.PropertyType == typeof(string) && string.IsNullOrEmpty((string)p.GetValue(null)))
                .Select(p => p.Name).ToList();
            Assert.Empty(empty);
            Assert.Equal(" (2. generacja)", Resources.DriverFileSecondGen);
        }
    }
}
