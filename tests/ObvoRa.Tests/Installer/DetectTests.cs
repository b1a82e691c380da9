/*
 * Drives MainWindowViewModel's detect handling by raising Burn detect events on the bootstrapper's
 * engine, then reads the page path the view model sets and the operation it records in the static
 * OperationType. Each test gets its own bootstrapper from Installers.New, which clears the static
 * flags first. The view model is built in the constructor so its handlers are attached before any
 * event is raised.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using ObvoRa.Installer.BA;
using ObvoRa.Installer.BA.ViewModels;
using Xunit;

namespace ObvoRa.Tests.Installer
{
    /// <summary>
    /// The detect handlers of MainWindowViewModel choose the first page; the stand-in engine raises Burn's events.
    /// </summary>
    [Collection("Installer")]
    public class DetectTests
    {
        private readonly ObvoRaBa _ba = Installers.New();
        private readonly MainWindowViewModel _main;

        public DetectTests()
        {
            _main = new MainWindowViewModel(_ba);
        }

        /// <summary>
        /// Raises one package's detect result. Tests call it in the order the packages should be
        /// reported, and a later call can replace the page an earlier one chose.
        /// </summary>
        private void Package(string id, PackageState state) => _ba.Engine.Raise(new DetectPackageCompleteEventArgs { PackageId = id, State = state });

        [Fact]
        public void AbsentProductShowsLicensePage()
        {
            Package(MainWindowViewModel.ObvoRaPackage, PackageState.Absent);
            _ba.Engine.Raise(new DetectCompleteEventArgs());

            Assert.Equal("/Views/LicenseView.xaml", _main.ContentPage);
            Assert.Equal(OperationType.Install, MainWindowViewModel.OperationType);
            // Without silent install, detection only picks a page: the engine's Calls stays empty,
            // so no Plan or Apply starts from detection alone.
            Assert.Empty(_ba.Engine.Calls);
        }

        [Fact]
        public void OnePresentProductPackageLeadsToUninstallWhateverTheOrder()
        {
            // A present service package is enough on its own. The absent product package after it
            // does not turn the choice back to install, and the uninstall page appears without any
            // DetectComplete.
            Package(MainWindowViewModel.ServicePackage, PackageState.Present);
            Package(MainWindowViewModel.ObvoRaPackage, PackageState.Absent);

            Assert.Equal("/Views/UninstallView.xaml", _main.ContentPage);
            Assert.Equal(OperationType.Uninstall, MainWindowViewModel.OperationType);
        }

        [Fact]
        public void RelatedProductUpgradeShowsUpdatePage()
        {
            // The related MSI major upgrade is reported first, and the Update choice survives the
            // product package then being reported absent.
            _ba.Engine.Raise(new DetectRelatedMsiPackageEventArgs { PackageId = MainWindowViewModel.ObvoRax64Package, Operation = RelatedOperation.MajorUpgrade });
            Package(MainWindowViewModel.ObvoRax64Package, PackageState.Absent);

            Assert.Equal("/Views/UpdateView.xaml", _main.ContentPage);
            Assert.Equal(OperationType.Update, MainWindowViewModel.OperationType);
        }

        [Fact]
        public void PendingRebootShowsErrorPage()
        {
            // With the engine's RebootPending variable at "1", the error page wins at the first
            // package event. A new ErrorViewModel on the same bootstrapper reads the message, so
            // the message is kept outside the view model that chose the page.
            _ba.Engine.StringVariables["RebootPending"] = "1";
            Package(MainWindowViewModel.ObvoRaPackage, PackageState.Absent);

            Assert.Equal("/Views/ErrorView.xaml", _main.ContentPage);
            Assert.Equal("Przed rozpoczęciem instalacji konieczny jest restart komputera", new ErrorViewModel(_ba).ErrorMessage);
        }

        [Theory]
        [InlineData("StandaloneSQLServer", PackageState.Absent, "/Views/InstallStandaloneSqlServerView.xaml")]
        [InlineData("StandaloneSQLServer", PackageState.Present, "/Views/SqlServerExistsView.xaml")]
        [InlineData("SQLServerUpgrade", PackageState.Absent, "/Views/UpgradeSqlServerView.xaml")]
        [InlineData("SQLServerUpgrade", PackageState.Present, "/Views/SqlServerNotFoundView.xaml")]
        public void SqlServerPackagesWinOverTheProductPage(string id, PackageState state, string page)
        {
            // The product package alone would give the license page. The SQL Server package raised
            // after it replaces that choice; for example, StandaloneSQLServer absent gives
            // InstallStandaloneSqlServerView.
            Package(MainWindowViewModel.ObvoRaPackage, PackageState.Absent);
            Package(id, state);
            _ba.Engine.Raise(new DetectCompleteEventArgs());

            Assert.Equal(page, _main.ContentPage);
        }

        [Fact]
        public void NewerBundleShowsDowngradePage()
        {
            // A related bundle reported as a downgrade is enough on its own: no package event or
            // DetectComplete is needed for the downgrade page.
            _ba.Engine.Raise(new DetectRelatedBundleEventArgs { Operation = RelatedOperation.Downgrade });

            Assert.Equal("/Views/DowngradeView.xaml", _main.ContentPage);
        }
    }
}
