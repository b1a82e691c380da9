using System.Windows.Controls;

namespace ObvoRa.Installer.BA.Views
{
    public class ErrorView : UserControl
    {
    }
}
