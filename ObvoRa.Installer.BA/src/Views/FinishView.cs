/*
 * Code-behind for the FinishView page; InitializeComponent loads its XAML.
 */
using System.Windows.Controls;

namespace ObvoRa.Installer.BA.Views
{
    public partial class FinishView : UserControl
    {
        public FinishView()
        {
            InitializeComponent();
        }
    }
}
