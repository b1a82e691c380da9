/*
 * Drives the installer window from WiX engine callbacks. The detect handlers examine related
 * bundles, related MSI packages and package states, record the results in static flags and
 * OperationType, and choose a page through ContentPage. OnDetectComplete then picks a SQL Server
 * page or, in silent mode, plans an install. The plan and apply handlers continue without user
 * input in silent mode and when the bundle runs embedded to uninstall itself. A pending reboot
 * shows the error page, or shuts down in silent mode.
 */
using System.Windows.Threading;
using Caliburn.Micro;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using ObvoRa.Installer.BA.Helpers;
using System;

namespace ObvoRa.Installer.BA.ViewModels
{
    public class MainWindowViewModel : Screen
    {
        /// <summary>
        /// These identifiers are compared with the PackageId of the engine's detect events.
        /// </summary>
        public const string DotNetPackage = "NetFx461Web";

        public const string ServicePackage = "ServiceMsiId";

        public const string ObvoRaPackage = "ObvoRaMsiId";

        public const string ObvoRax64Package = "ObvoRaMsiId_x64";

        public const string StandaloneSqlServerExpress = "StandaloneSQLServer";

        public const string StandaloneSqlServerUpgrade = "SQLServerUpgrade";

        public const string EwiSystemPackage = "ObvoRaMsiEwiSystemId";

        public const string ObvoRaUpdaterOldVersion = "ObvoRaUpdaterOldVersionMsiId";

        public const string ObvoRaUpdaterPackage = "ObvoRaUpdaterMsiId";

        public const string EwiSystemUpdaterPackage = "EwiSystemUpdaterMsiId";

        /// <summary>
        /// OperationType is static, so the choice made by the detect handlers persists across
        /// instances for the whole process.
        /// </summary>
        public static OperationType OperationType { get; set; }

        public static bool IsConnectionToDbBrokent { get; set; }

        public static bool IsStandaloneSqlDetected { get; set; }

        public static bool IsStandaloneSqlUpgradeDetected { get; set; }

        /// <summary>
        /// IsStandaloneSqlInstalled is shared by both SQL packages, so a present package of either
        /// kind sets it.
        /// </summary>
        public static bool IsStandaloneSqlInstalled { get; set; }

        /// <summary>
        /// This is true only when the bundle is launched embedded with the Uninstall action. In
        /// that case the package handlers return early and plan, apply and quit run without any
        /// page.
        /// </summary>
        private readonly bool _isUninstallingOldBundle;

        private readonly ObvoRaBa _bootstrapper;

        /// <summary>
        /// Handlers are attached here, before the shell calls Engine.Detect, so every detect
        /// callback reaches this instance.
        /// </summary>
        public MainWindowViewModel(ObvoRaBa bootstrapper)
        {
            bootstrapper.DetectRelatedMsiPackage += OnDetectRelatedMsiPackage;
            bootstrapper.DetectPackageComplete += OnDetectPackageComplete;
            bootstrapper.DetectRelatedBundle += OnDetectRelatedBundle;
            bootstrapper.DetectComplete += OnDetectComplete;
            bootstrapper.ApplyComplete += OnApplyComplete;
            bootstrapper.PlanComplete += OnPlanCompleted;

            _bootstrapper = bootstrapper;

            if (_bootstrapper.Command.Display == Display.Embedded)
            {
                if (_bootstrapper.Command.Action == LaunchAction.Uninstall)
                {
                    _isUninstallingOldBundle = true;
                }
            }
        }

        /// <summary>
        /// The SQL checks take precedence over silent planning. For example, a detected standalone
        /// SQL package that is absent selects Install and the install page. If it is present,
        /// SqlServerExistsView is shown and nothing is planned.
        /// </summary>
        private void OnDetectComplete(object sender, DetectCompleteEventArgs e)
        {
            if (IsStandaloneSqlDetected)
            {
                if (!IsStandaloneSqlInstalled)
                {
                    OperationType = OperationType.Install;
                    SetContentPage("/Views/InstallStandaloneSqlServerView.xaml");

                    return;
                }

                SetContentPage("/Views/SqlServerExistsView.xaml");

                return;
            }

            if (IsStandaloneSqlUpgradeDetected)
            {
                if (!IsStandaloneSqlInstalled)
                {
                    OperationType = OperationType.Install;
                    SetContentPage("/Views/UpgradeSqlServerView.xaml");

                    return;
                }

                SetContentPage("/Views/SqlServerNotFoundView.xaml");

                return;
            }

            if (_bootstrapper.IsSilentInstall)
            {
                // Silent mode plans Install for both a fresh install and an update. An Uninstall
                // choice is never planned here.
                if (OperationType == OperationType.Install || OperationType == OperationType.Update)
                {
                    _bootstrapper.Engine.Plan(LaunchAction.Install);
                }
            }
        }

        private void OnPlanCompleted(object sender, PlanCompleteEventArgs e)
        {
            // The lock serializes concurrent plan callbacks on this instance.
            lock (this)
            {
                if (_isUninstallingOldBundle)
                {
                    // IntPtr.Zero passes no parent window handle, so apply proceeds with no owner
                    // window.
                    _bootstrapper.Engine.Apply(IntPtr.Zero);
                }

                if (_bootstrapper.IsSilentInstall)
                {
                    _bootstrapper.Engine.Apply(IntPtr.Zero);
                }
            }
        }

        private void OnApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            if (_isUninstallingOldBundle)
            {
                // The apply status is reported as the exit code to the engine that launched this embedded run.
                _bootstrapper.Engine.Quit(e.Status);
            }

            // In silent mode, ending the dispatcher after apply closes the application without
            // user interaction.
            if (_bootstrapper.IsSilentInstall)
            {
                ObvoRaBa.BootstrapperDispatcher.InvokeShutdown();
            }
        }

        private void OnDetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            // In an embedded uninstall, a related bundle immediately triggers an uninstall plan,
            // which OnPlanCompleted then applies.
            if (_isUninstallingOldBundle)
            {
                _bootstrapper.Engine.Plan(LaunchAction.Uninstall);
                return;
            }

            // The downgrade page is set even after a silent shutdown has been requested, because
            // the code does not return there.
            if (e.Operation == RelatedOperation.Downgrade)
            {
                if (_bootstrapper.IsSilentInstall)
                {
                    ObvoRaBa.BootstrapperDispatcher.InvokeShutdown();
                }

                SetContentPage("/Views/DowngradeView.xaml");
            }
        }

        private void OnDetectRelatedMsiPackage(object sender, DetectRelatedMsiPackageEventArgs e)
        {
            if (_isUninstallingOldBundle)
            {
                return;
            }
            // RebootPending is read from the engine's string variables, and only the exact value
            // "1" counts as pending.
            if (_bootstrapper.Engine.StringVariables["RebootPending"] == "1")
            {
                if (_bootstrapper.IsSilentInstall)
                {
                    ObvoRaBa.BootstrapperDispatcher.InvokeShutdown();
                }
                SetContentPage("/Views/ErrorView.xaml");

                return;
            }

            // Product packages are matched by exact ID, unlike the SQL packages, which are matched
            // by substring.
            if (e.PackageId == EwiSystemPackage || e.PackageId == ObvoRax64Package
                || e.PackageId == ObvoRaPackage || e.PackageId == ServicePackage)
            {
                if (e.Operation == RelatedOperation.MajorUpgrade || e.Operation == RelatedOperation.MinorUpdate)
                {
                    // When Update is set here, OnDetectPackageComplete returns early for the
                    // product packages, so the update page is not replaced.
                    OperationType = OperationType.Update;
                    SetContentPage("/Views/UpdateView.xaml");
                }
            }
        }

        #region Properties

        private string _contentPage;

        #endregion Properties

        /// <summary>
        /// The value is a relative XAML path; NotifyOfPropertyChange raises PropertyChanged so
        /// bound views pick up the new page.
        /// </summary>
        public string ContentPage
        {
            get => _contentPage;
            set
            {
                _contentPage = value;
                NotifyOfPropertyChange(() => ContentPage);
            }
        }

        private void OnDetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
        {
            if (_isUninstallingOldBundle)
            {
                return;
            }

            if (_bootstrapper.Engine.StringVariables["RebootPending"] == "1")
            {
                if (_bootstrapper.IsSilentInstall)
                {
                    ObvoRaBa.BootstrapperDispatcher.InvokeShutdown();
                }
                SetContentPage("/Views/ErrorView.xaml");

                return;
            }

            // The substring match means any package ID containing StandaloneSQLServer counts as
            // the standalone SQL package.
            if (e.PackageId.Contains(StandaloneSqlServerExpress))
            {
                IsStandaloneSqlDetected = true;
                if (e.State == PackageState.Present)
                {
                    IsStandaloneSqlInstalled = true;
                }

                return;
            }


            if (e.PackageId.Contains(StandaloneSqlServerUpgrade))
            {
                IsStandaloneSqlUpgradeDetected = true;
                if (e.State == PackageState.Present)
                {
                    IsStandaloneSqlInstalled = true;
                }

                return;
            }

            if (e.PackageId == EwiSystemPackage || e.PackageId == ObvoRaPackage
                || e.PackageId == ObvoRax64Package
                || e.PackageId == ServicePackage)
            {
                // Update and Uninstall are final, but Install is not. For example, an absent
                // ObvoRaMsiId selects Install, and a later present ServiceMsiId then switches the
                // choice to Uninstall. Other package states change nothing.
                if (OperationType == OperationType.Update || OperationType == OperationType.Uninstall)
                {
                    return;
                }

                if (e.State == PackageState.Absent)
                {
                    OperationType = OperationType.Install;
                    SetContentPage("/Views/LicenseView.xaml");
                }
                else if (e.State == PackageState.Present)
                {
                    // Silent mode never offers an uninstall. It requests shutdown, yet the
                    // uninstall page is still set below.
                    if (_bootstrapper.IsSilentInstall)
                    {
                        ObvoRaBa.BootstrapperDispatcher.InvokeShutdown();
                    }

                    OperationType = OperationType.Uninstall;
                    SetContentPage("/Views/UninstallView.xaml");
                }
            }
        }

        /// <summary>
        /// Assigning through ContentPage, not the field, ensures the change notification fires.
        /// </summary>
        private void SetContentPage(string page)
        {
            ContentPage = page;
        }
    }
}
