// Stand-in for WiX BootstrapperCore's Command (how Burn was launched).
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    public class Command
    {
        public LaunchAction Action { get; set; }

        public Display Display { get; set; }

        public string[] Arguments { get; set; } = new string[0];

        public string[] GetCommandLineArgs() => Arguments;
    }
}
