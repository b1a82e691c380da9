using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Caliburn.Micro;
using ObvoRa.Installer.BA.Startup;
using ObvoRa.Installer.BA.ViewModels;
using Unity;
using Xunit;

namespace ObvoRa.Tests.Installer
{
    /// <summary>
    /// The rule CaliburnBootstrapper adds maps view model names to view names, keeping the namespaces around ViewModels.
    /// </summary>
    [Collection("Installer")]
    public class ViewNameTests
    {
        [Theory]
        [InlineData("ObvoRa.Installer.BA.ViewModels.LicenseViewModel", "ObvoRa.Installer.BA.Views.LicenseView")]
        [InlineData("A.ViewModels.Pages.FooViewModel", "A.Views.Pages.FooView")]
        [InlineData("ObvoRa.Installer.BA.Startup.Bootstrapper", null)]
        public void ViewModelNamesMapToViewNames(string viewModel, string view)
        {
            CaliburnBootstrapper.Initialize(new UnityContainer());
            // The other tests notify from any thread, so UI-thread work runs inline again.
            PlatformProvider.Current = new DefaultPlatformProvider();

            Assert.Equal(view, ViewLocator.NameTransformer.Transform(viewModel).FirstOrDefault());
        }

        /// <summary>
        /// Each page's XAML (copied beside the tests) is the view its view model maps to and binds exactly the
        /// view model's own public properties and commands.
        /// </summary>
        [Theory]
        [InlineData(typeof(LicenseViewModel))]
        [InlineData(typeof(ProgressViewModel))]
        [InlineData(typeof(UninstallViewModel))]
        [InlineData(typeof(UpdateViewModel))]
        [InlineData(typeof(FinishViewModel))]
        [InlineData(typeof(ErrorViewModel))]
        [InlineData(typeof(DowngradeViewModel))]
        [InlineData(typeof(SqlServerExistsViewModel))]
        [InlineData(typeof(SqlServerNotFoundViewModel))]
        [InlineData(typeof(UpgradeSqlServerViewModel))]
        [InlineData(typeof(InstallStandaloneSqlServerViewModel))]
        public void PageViewsBindEveryMemberOfTheirViewModel(Type viewModel)
        {
            CaliburnBootstrapper.Initialize(new UnityContainer());
            PlatformProvider.Current = new DefaultPlatformProvider();
            var view = ViewLocator.NameTransformer.Transform(viewModel.FullName).First();
            var xaml = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Installer", "Views", view.Split('.').Last() + ".xaml"));

            Assert.Equal(view, (string)xaml.Root.Attribute(XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml") + "Class"));
            var bound = xaml.Descendants().Attributes().SelectMany(a => Regex.Matches(a.Value, @"\{Binding (\w+)").Cast<Match>()).Select(m => m.Groups[1].Value);
            var offered = viewModel.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(p => p.Name);
            Assert.Equal(offered.OrderBy(n => n), bound.Distinct().OrderBy(n => n));
        }
    }
}
