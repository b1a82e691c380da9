using System.Windows;
using ObvoRa.Installer.BA.Controls;

namespace ObvoRa.Installer.BA.Navigation
{
    public static class NavigationHelper
    {
        /// <summary>
        /// Walks up the logical tree from context to the closest frame, or to the frame with the
        /// given name. Returns null when there is none.
        /// </summary>
        public static InstallerFrame FindFrame(string name, FrameworkElement context)
        {
            for (DependencyObject element = context; element != null; element = LogicalTreeHelper.GetParent(element))
            {
                if (element is InstallerFrame frame && (name == null || frame.Name == name))
                {
                    return frame;
                }
            }

            return null;
        }
    }
}
