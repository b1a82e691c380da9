/*
 * Code-behind for the SqlServerExistsView page; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace ObvoRa.Installer.BA.Views
{
    public partial class SqlServerExistsView : UserControl
    {
        public SqlServerExistsView()
        {
            InitializeComponent();
        }
    }
}
