/*
 * Code-behind for the UninstallView page; InitializeComponent loads its XAML.
 */
using System.Windows.Controls;

namespace ObvoRa.Installer.BA.Views
{
    public partial class UninstallView : UserControl
    {
        public UninstallView()
        {
            InitializeComponent();
        }
    }
}
