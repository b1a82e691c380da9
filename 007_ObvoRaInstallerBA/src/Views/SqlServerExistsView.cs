using System.Windows.Controls;

namespace ObvoRa.Installer.BA.Views
{
    public class SqlServerExistsView : UserControl
    {
    }
}
