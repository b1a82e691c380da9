/*
 * Navigation event data that adds the navigation type and content to frame and source.
 */
namespace ObvoRa.Installer.BA.Navigation
{
    public class NavigationEventArgs
        : NavigationBaseEventArgs
    {
        public NavigationType NavigationType { get; internal set; }
        public object Content { get; internal set; }
    }
}
