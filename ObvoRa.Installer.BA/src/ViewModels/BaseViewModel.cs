/*
 * Base for the installer's Caliburn.Micro screens, sharing a static ActiveViewModel slot. Navigate
 * finds the view of this model and its frame, then sends GoToPage with a XAML path.
 * CheckRunningApp uses a named semaphore to tell whether another process already created it.
 */
using System.Threading;
using System.Windows;
using ObvoRa.Installer.BA.Controls;
using Caliburn.Micro;
using ObvoRa.Installer.BA.Navigation;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Windows.Input;

namespace ObvoRa.Installer.BA.ViewModels
{
    public abstract class BaseViewModel : Screen
    {
        public static BaseViewModel ActiveViewModel { get; set; }

        protected void Navigate(string page)
        {
            // Marshalled to the UI thread because locating views and executing the navigation
            // command touch WPF elements.
            Execute.OnUIThread(() =>
            {
                var control = ViewLocator.LocateForModel(this, null, null);
                var frame = NavigationHelper.FindFrame(null, control as FrameworkElement);
                NavigationCommands.GoToPage.Execute(page, frame);
            }
            );
        }

        protected bool CheckRunningApp()
        {
            const string semaphoreDesktopUGID = "3DD5FDF5-E6BF-44A8-AB76-FB0758F0660C";
            // Doubled braces give literal ones, producing Global\{GUID}; the Global prefix makes
            // the name shared across sessions.
            var semaphoreDesktopName = string.Format("Global\\{{{0}}}", semaphoreDesktopUGID);
            bool createdNew;
            // Grants Everyone full control so processes under other accounts can open the same
            // semaphore.
            SemaphoreAccessRule semaphoreAccessRule = new SemaphoreAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), SemaphoreRights.FullControl, AccessControlType.Allow);
            SemaphoreSecurity semaphoreSecurity = new SemaphoreSecurity();
            semaphoreSecurity.AddAccessRule(semaphoreAccessRule);
            Semaphore semaphore = new Semaphore(1, 1, semaphoreDesktopName, out createdNew, semaphoreSecurity);
            // createdNew is false when the name already existed, so true means another holder is
            // present.
            return !createdNew;
        }

        public virtual bool IsProgressViewModel()
        {
            return false;
        }
    }
}
