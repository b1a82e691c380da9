/*
 * Vehicle kinds with localized descriptions; the resource keys are string literals rather than
 * nameof, so the compiler cannot check them. MiniBus is 3.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;
namespace ObvoRa.DataAccess.Entities
{
    public enum VehicleType
    {
        [LocalizedDescription("VehicleTypeAbove35Ton", typeof(Resources))]
        Above35Ton,
        [LocalizedDescription("VehicleTypeBelow35Ton", typeof(Resources))]
        Below35Ton,
        [LocalizedDescription("VehicleTypeBus", typeof(Resources))]
        Bus,
        [LocalizedDescription("VehicleTypeMiniBus", typeof(Resources))]
        MiniBus,
    }
}
