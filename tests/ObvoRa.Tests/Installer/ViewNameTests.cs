using System.Linq;
using Caliburn.Micro;
using ObvoRa.Installer.BA.Startup;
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
    }
}
