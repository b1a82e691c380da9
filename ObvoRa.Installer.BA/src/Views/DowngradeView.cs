/*
 * Code-behind for the DowngradeView page; InitializeComponent loads its XAML.
 */
using System.Windows.Controls;

namespace ObvoRa.Installer.BA.Views
{
    public partial class DowngradeView : UserControl
    {
        public DowngradeView()
        {
            InitializeComponent();
        }
    }
}
