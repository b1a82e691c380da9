/*
 * Code-behind for the InstallStandaloneSqlServerView page; its constructor only loads the XAML
 * markup.
 */
using System.Windows.Controls;

namespace ObvoRa.Installer.BA.Views
{
    public partial class InstallStandaloneSqlServerView : UserControl
    {
        public InstallStandaloneSqlServerView()
        {
            InitializeComponent();
        }
    }
}
