// Stand-in for WiX BootstrapperCore's enums, with the values the bootstrapper application uses.
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    public enum LaunchAction { Unknown, Uninstall, Install, Repair }

    public enum Display { Unknown, Embedded }

    public enum LogLevel { Standard, Error }

    public enum RelatedOperation { None, Downgrade, MinorUpdate, MajorUpgrade }

    public enum PackageState { Unknown, Absent, Present }

    public enum RequestState { None, Absent, Present }

    public enum ActionState { None, Uninstall, Install }

    /// <summary>
    /// Numbered like the Win32 dialog results, so a cast from MessageBoxResult keeps its meaning.
    /// </summary>
    public enum Result { None = 0, Ok = 1, Cancel = 2, Yes = 6, No = 7 }
}
