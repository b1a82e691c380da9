using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using ObvoRa.Installer.BA;

// Burn's managed host creates this class as the bundle's bootstrapper application.
[assembly: BootstrapperApplication(typeof(ObvoRaBa))]
