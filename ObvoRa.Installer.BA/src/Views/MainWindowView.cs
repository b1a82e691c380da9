using System.Windows;
using ObvoRa.Installer.BA.Controls;

namespace ObvoRa.Installer.BA.Views
{
    /// <summary>
    /// The shell: one frame showing the page named by MainWindowViewModel.ContentPage.
    /// </summary>
    public class MainWindowView : Window
    {
        public MainWindowView()
        {
            var frame = new InstallerFrame();
            frame.SetBinding(InstallerFrame.SourceProperty, "ContentPage");
            Content = frame;
        }
    }
}
