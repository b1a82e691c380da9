/*
 * Plain settings record for one device: id, name, directory, system and selection flags, and a
 * sort order.
 */
namespace ObvoRa.DataModel.Containers.Configuration
{
    public class DeviceConfiguration
    {
        public int Id { get; set; }
        public string DeviceName { get; set; }
        public string Directory { get; set; }
        public bool IsSystemDevice { get; set; }
        public bool IsSelected { get; set; }
        public int Order { get; set; }
    }
}
