/*
 * Code-behind for the UpgradeSqlServerView page; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace ObvoRa.Installer.BA.Views
{
    public partial class UpgradeSqlServerView : UserControl
    {
        public UpgradeSqlServerView()
        {
            InitializeComponent();
        }
    }
}
