/*
 * Code-behind for the SqlServerNotFoundView page; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace ObvoRa.Installer.BA.Views
{
    public partial class SqlServerNotFoundView : UserControl
    {
        public SqlServerNotFoundView()
        {
            InitializeComponent();
        }
    }
}
