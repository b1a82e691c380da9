/*
 * Code-behind for the ProgressView page; InitializeComponent loads its XAML.
 */
using System.Windows.Controls;

namespace ObvoRa.Installer.BA.Views
{
    public partial class ProgressView : UserControl
    {
        public ProgressView()
        {
            InitializeComponent();
        }
    }
}
