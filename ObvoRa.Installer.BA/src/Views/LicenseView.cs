/*
 * Code-behind for the LicenseView page; InitializeComponent loads its XAML.
 */
using System.Windows.Controls;

namespace ObvoRa.Installer.BA.Views
{
    public partial class LicenseView : UserControl
    {
        public LicenseView()
        {
            InitializeComponent();
        }
    }
}
