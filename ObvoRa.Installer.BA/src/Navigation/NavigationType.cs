/*
 * Navigation kinds carried by the event args; InstallerFrame reports New for every navigation.
 */
namespace ObvoRa.Installer.BA.Navigation
{
    public enum NavigationType
    {
        New,
        Back,
        Refresh
    }
}
