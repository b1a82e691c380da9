/*
 * Event data for a pending navigation; handlers may set Cancel, and only this assembly sets the
 * other properties.
 */
namespace ObvoRa.Installer.BA.Navigation
{
    public class NavigatingCancelEventArgs
        : NavigationBaseEventArgs
    {
        public bool IsParentFrameNavigating { get; internal set; }

        public NavigationType NavigationType { get; internal set; }

        public bool Cancel { get; set; }
    }
}
