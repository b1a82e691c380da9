/*
 * Drives the progress page for every engine operation. The constructor subscribes to the engine
 * events. PlanPackageBegin drops packages by operation type, OS bitness and IsEwiSystem;
 * PlanPackageComplete records the order of the packages that will execute; PlanComplete starts
 * Apply. Cache and execute callbacks then fold into one overall percentage, with caching counted
 * as one extra package-sized slot. ApplyComplete may create a SQL login, tests a database
 * connection and opens the finish or error page. The engine raises these callbacks on its own
 * thread, so the handlers lock on the instance and marshal any dialog through the bootstrapper
 * dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using FirstFloor.ModernUI.Presentation;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using ObvoRa.Installer.BA.Helpers;

namespace ObvoRa.Installer.BA.ViewModels
{
    public class ProgressViewModel : BaseViewModel
    {
        /// <summary>
        /// Three-state flag that is set outside this file. Every check here treats null the same as
        /// false.
        /// </summary>
        public static bool? IsEwiSystem;

        /// <summary>
        /// Maps a fixed package id (x64 folded into x86) to its zero-based position among the
        /// packages planned to execute. Its Count is also the number of execute slots in the
        /// overall progress formula.
        /// </summary>
        private Dictionary<string, int> _executingPackageOrderIndex;
        private readonly BootstrapperApplicationData _bootstrapperData;
        private readonly ObvoRaBa _bootstrapper;
        private bool _isCanceled;
        private string _packageName;
        private int _progress;
        /// <summary>
        /// Cache progress from 0 to 100, counted as one extra slot that is added to the execute
        /// slots.
        /// </summary>
        private int _cacheProgress;
        private int _packageProgress;

        public ICommand CancelCommand { get; set; }

        public ProgressViewModel(ObvoRaBa bootstrapper)
        {
            _bootstrapper = bootstrapper;
            _bootstrapperData = new BootstrapperApplicationData();
            _executingPackageOrderIndex = new Dictionary<string, int>();

            _packageName = GetStartMessage();

            _bootstrapper.ExecuteMsiMessage += ExecuteMsiMessage;
            _bootstrapper.ExecuteProgress += ApplyExecuteProgress;
            _bootstrapper.PlanBegin += PlanBegin;
            _bootstrapper.PlanComplete += PlanComplete;
            _bootstrapper.PlanPackageBegin += PlanPackageBegin;
            _bootstrapper.PlanPackageComplete += PlanPackageComplete;
            _bootstrapper.Progress += ApplyProgress;
            _bootstrapper.ExecutePackageComplete += ExecutePackageComplete;
            _bootstrapper.CacheAcquireProgress += CacheAcquireProgress;
            _bootstrapper.CacheComplete += CacheComplete;
            _bootstrapper.Error += ExecuteError;
            _bootstrapper.ApplyComplete += ApplyComplete;

            // Uninstall starts with the cache slot already counted as full, so the execute
            // formulas can still reach 100.
            if (MainWindowViewModel.OperationType == OperationType.Uninstall)
            {
                _cacheProgress = 100;
            }

            CancelCommand = new RelayCommand(CancelCommandExecute);
        }

        /// <summary>
        /// Only raises the flag. The engine learns of the cancel through the Result returned by the
        /// next progress, message or error callback.
        /// </summary>
        private void CancelCommandExecute(object obj)
        {
            _isCanceled = true;
        }

        public override bool IsProgressViewModel()
        {
            return true;
        }

        /// <summary>
        /// Compared with ErrorEventArgs.ErrorCode in ExecuteError. An error with this code is
        /// passed over without logging or a dialog.
        /// </summary>
        public enum Error
        {
            UserCancelled = 1223,
        }

        public string PackageName
        {
            get => _packageName;
            set
            {
                _packageName = value;
                NotifyOfPropertyChange(() => PackageName);
            }
        }

        public int Progress
        {
            get => _progress;
            set
            {
                _progress = value;
                NotifyOfPropertyChange(() => Progress);
            }
        }

        public string Title
        {
            get
            {
                if (MainWindowViewModel.OperationType == OperationType.Uninstall)
                {
                    return "Trwa proces dezinstalacji ...";
                }
                if (MainWindowViewModel.OperationType == OperationType.Repair)
                {
                    return "Trwa proces naprawy ...";
                }
                if (MainWindowViewModel.OperationType == OperationType.Update)
                {
                    return "Trwa proces aktualizacji ...";
                }

                return "Trwa proces instalacji ...";
            }
        }

        public int PackageProgress
        {
            get => _packageProgress;
            set
            {
                _packageProgress = value;
                NotifyOfPropertyChange(() => PackageProgress);
            }
        }

        #region Bootstrapper events

        /// <summary>
        /// Clearing the index lets a new plan start numbering again from zero, so no stale keys
        /// stay behind.
        /// </summary>
        private void PlanBegin(object sender, PlanBeginEventArgs e)
        {
            lock (this)
            {
                _executingPackageOrderIndex.Clear();
            }
        }

        /// <summary>
        /// Each rule drops a package from the plan by setting its requested state to None. No rule
        /// ever sets any other state, so a later rule cannot bring back a package that an earlier
        /// rule dropped. The rules that depend on IsEwiSystem name only Update, Install and Repair,
        /// so for Uninstall they leave the requested state as the engine planned it.
        /// </summary>
        private void PlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            lock (this)
            {
                // These are case-sensitive substring matches, so any package id that contains
                // either text is skipped on update and repair.
                if ((MainWindowViewModel.OperationType == OperationType.Update || MainWindowViewModel.OperationType == OperationType.Repair)
                    && (e.PackageId.Contains("SQLServer") || e.PackageId.Contains("MsdeFix")))
                {
                    //skip package
                    e.State = RequestState.None;
                }

                if (e.PackageId == "NetFx461Web" && MainWindowViewModel.OperationType == OperationType.Repair)
                {
                    //skip package
                    e.State = RequestState.None;
                }

                //don't uninstall
                if (e.PackageId == "ObvoRaUpdaterOldVersionMsiId" && e.State == RequestState.Absent)
                {
                    //skip package
                    e.State = RequestState.None;
                }

                //don't uninstall service if present and repair mode
                if ((e.PackageId.Contains("ObvoRaMsiId") || e.PackageId.Contains("ServiceMsiId")))
                {
                    // During repair only removal (Absent) is cancelled; any other requested state
                    // passes through unchanged.
                    if (MainWindowViewModel.OperationType == OperationType.Repair && e.State == RequestState.Absent)
                    {
                        e.State = RequestState.None;
                    }
                }

                // When IsEwiSystem is true the plain updater is dropped; the rule at 257 drops the
                // other updater in the opposite case, so at most one of the two is installed.
                if (IsEwiSystem == true && e.PackageId == "ObvoRaUpdaterMsiId")
                {
                    if (MainWindowViewModel.OperationType == OperationType.Update ||
                        MainWindowViewModel.OperationType == OperationType.Install ||
                        MainWindowViewModel.OperationType == OperationType.Repair)
                    {
                        //skip package
                        e.State = RequestState.None;
                    }
                }

                if ((IsEwiSystem == null || IsEwiSystem == false) && e.PackageId == "EwiSystemUpdaterMsiId")
                {
                    if (MainWindowViewModel.OperationType == OperationType.Update ||
                        MainWindowViewModel.OperationType == OperationType.Install ||
                        MainWindowViewModel.OperationType == OperationType.Repair)
                    {
                        //skip package
                        e.State = RequestState.None;
                    }
                }

                // Drops both bitness builds of the main package. The separate package checked at
                // 283 is kept only in this case.
                if (IsEwiSystem == true)
                {
                    //don't install obvora when ewisystem is already instaled
                    if (e.PackageId == "ObvoRaMsiId" || e.PackageId == "ObvoRaMsiId_x64")
                    {
                        if (MainWindowViewModel.OperationType == OperationType.Update ||
                            MainWindowViewModel.OperationType == OperationType.Install ||
                            MainWindowViewModel.OperationType == OperationType.Repair)
                        {
                            //skip package
                            e.State = RequestState.None;
                        }
                    }
                }

                if ((IsEwiSystem == null || IsEwiSystem == false) && e.PackageId == "ObvoRaMsiEwiSystemId")
                {
                    if (MainWindowViewModel.OperationType == OperationType.Update ||
                        MainWindowViewModel.OperationType == OperationType.Install ||
                        MainWindowViewModel.OperationType == OperationType.Repair)
                    {
                        //skip package
                        e.State = RequestState.None;
                    }
                }

                //install only x64 or x86 obvora version
                if (Environment.Is64BitOperatingSystem == true && e.PackageId == "ObvoRaMsiId")
                {
                    // On update and repair only the build that matches the OS bitness runs. For
                    // example, repair on a 64-bit OS drops "ObvoRaMsiId" and keeps
                    // "ObvoRaMsiId_x64". On install neither build is dropped by this rule.
                    if (MainWindowViewModel.OperationType == OperationType.Update || MainWindowViewModel.OperationType == OperationType.Repair)
                    {
                        //skip package
                        e.State = RequestState.None;
                    }
                }
                else if (Environment.Is64BitOperatingSystem == false && e.PackageId == "ObvoRaMsiId_x64")
                {
                    if (MainWindowViewModel.OperationType == OperationType.Update || MainWindowViewModel.OperationType == OperationType.Repair)
                    {
                        //skip package
                        e.State = RequestState.None;
                    }
                }

            }
        }

        /// <summary>
        /// Only packages with an execute action get an index, in the order the engine reports them.
        /// Each value is the count before the add, so the positions run 0, 1, 2 and so on. A second
        /// add under the same fixed id would throw.
        /// </summary>
        private void PlanPackageComplete(object sender, PlanPackageCompleteEventArgs e)
        {
            if (e.Execute != ActionState.None)
            {
                lock (this)
                {
                    // The x64 uninstall is not indexed. It would share the fixed key
                    // "ObvoRaMsiId" with the x86 package, and Add throws on a duplicate key.
                    if (e.Execute == ActionState.Uninstall && e.PackageId == "ObvoRaMsiId_x64")
                    {
                        return;
                    }

                    _executingPackageOrderIndex.Add(GetFixedPackageId(e.PackageId), _executingPackageOrderIndex.Count);

                }
            }
        }

        /// <summary>
        /// Apply is started only after a successful plan, with a zero window handle. A failed plan
        /// goes straight to the error page and nothing is applied.
        /// </summary>
        private void PlanComplete(object sender, PlanCompleteEventArgs e)
        {
            lock (this)
            {
                if (Hresult.Succeeded(e.Status))
                {
                    _bootstrapper.Engine.Apply(IntPtr.Zero);
                }
                else
                {
                    Navigate("/Views/ErrorView.xaml");
                }
            }
        }

        /// <summary>
        /// Answers every MSI message with Cancel once the user has cancelled, and with Ok
        /// otherwise.
        /// </summary>
        private void ExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs e)
        {
            lock (this)
            {
                e.Result = _isCanceled ? Result.Cancel : Result.Ok;
            }
        }

        /// <summary>
        /// Updates only the per-package bar. The overall Progress is computed by the cache and
        /// execute handlers.
        /// </summary>
        private void ApplyProgress(object sender, ProgressEventArgs e)
        {
            lock (this)
            {
                PackageProgress = e.OverallPercentage;

                e.Result = _isCanceled ? Result.Cancel : Result.Ok;
            }
        }

        private void CacheAcquireProgress(object sender, CacheAcquireProgressEventArgs e)
        {
            lock (this)
            {
                _cacheProgress = e.OverallPercentage;
                // Example: with 3 packages to execute the divisor is 4, so cache at 60% gives 60 /
                // 4 = 15 overall. Integer division rounds down.
                Progress = _cacheProgress / (_executingPackageOrderIndex.Count + 1);
                PackageProgress = e.OverallPercentage;
                e.Result = _isCanceled ? Result.Cancel : Result.Ok;
            }
        }

        private void CacheComplete(object sender, CacheCompleteEventArgs e)
        {
            lock (this)
            {
                _cacheProgress = 100;
                PackageProgress = 100;
                // With 3 packages to execute, a finished cache gives 100 / 4 = 25 overall.
                Progress = _cacheProgress / (_executingPackageOrderIndex.Count + 1);
            }
        }

        private void ExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs e)
        {
            lock (this)
            {
                PackageProgress = 100;

                // A package that was not indexed, such as the x64 uninstall, moves only the
                // per-package bar.
                if (_executingPackageOrderIndex.ContainsKey(GetFixedPackageId(e.PackageId)))
                {
                    // Counts this package's slot and all earlier slots as full. Example: index 1
                    // of 3 with the cache done gives ((1 + 1) * 100 + 100) / 4 = 75, and the last
                    // package (index 2) gives 100.
                    Progress = ((_executingPackageOrderIndex[GetFixedPackageId(e.PackageId)] + 1) * 100 + _cacheProgress) / (_executingPackageOrderIndex.Count + 1);
                }
            }
        }

        private void ApplyExecuteProgress(object sender, ExecuteProgressEventArgs e)
        {

            lock (this)
            {
                // The display name changes only when the bundle data knows the fixed id; otherwise
                // the last shown name stays.
                if (_bootstrapperData.Data.Packages.ContainsKey(GetFixedPackageId(e.PackageId)))
                {
                    PackageName = GetPackageName(e.PackageId);
                }

                if (_executingPackageOrderIndex.ContainsKey(GetFixedPackageId(e.PackageId)))
                {
                    // Earlier slots count as full and the current one counts as partly done.
                    // Example: index 1 of 3 at 50% with the cache done gives (100 + 50 + 100) / 4
                    // = 62.
                    Progress = (_executingPackageOrderIndex[GetFixedPackageId(e.PackageId)] * 100 + e.OverallPercentage + _cacheProgress) / (_executingPackageOrderIndex.Count + 1);
                }

                PackageProgress = e.OverallPercentage;

                e.Result = _isCanceled ? Result.Cancel : Result.Ok;
            }
        }

        /// <summary>
        /// After a user cancel every error is answered with Cancel. An error with the UserCancelled
        /// code returns without touching e.Result. Any other error is logged, shown as the status
        /// text and shown in a dialog.
        /// </summary>
        private void ExecuteError(object sender, ErrorEventArgs e)
        {
            lock (this)
            {
                if (_isCanceled)
                {
                    e.Result = Result.Cancel;
                    return;
                }

                if ((int)Error.UserCancelled == e.ErrorCode)
                {
                    return;
                }

                _bootstrapper.Engine.Log(LogLevel.Standard, e.ErrorMessage);

                PackageName = e.ErrorMessage;

                var msgbox = MessageBoxButton.OK;
                // The low four bits of UIHint pick the button set. Values 0, 1, 3 and 4 map to OK,
                // OKCancel, YesNoCancel and YesNo; any other value keeps OK.
                switch (e.UIHint & 0x0F)
                {
                    case 0: msgbox = MessageBoxButton.OK; break;
                    case 1: msgbox = MessageBoxButton.OKCancel; break;
                    case 3: msgbox = MessageBoxButton.YesNoCancel; break;
                    case 4: msgbox = MessageBoxButton.YesNo; break;
                    default: break;
                }

                var result = MessageBoxResult.None;

                // Invoke blocks until the dialog closes, so the engine thread waits for the user's
                // answer.
                ObvoRaBa.BootstrapperDispatcher.Invoke(new Action(() => result = MessageBox.Show(e.ErrorMessage, "WiX Toolset", msgbox, MessageBoxImage.Error)));
                // The answer is returned only when the hint matched a supported button set,
                // because the WPF button enum values are 0, 1, 3 and 4. The cast depends on
                // MessageBoxResult and Result having the same numbers for OK, Cancel, Yes and No.
                if ((e.UIHint & 0x0F) == (int)msgbox)
                {
                    e.Result = (Result)result;
                }
            }
        }

        /// <summary>
        /// After a successful apply the SQL login is created before the connection test, so the
        /// test can log in with it. The result of the test is stored for later pages, and then the
        /// finish page opens.
        /// </summary>
        private void ApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            lock (this)
            {
                if (Hresult.Succeeded(e.Status))
                {
                    if (MainWindowViewModel.IsStandaloneSqlDetected && !MainWindowViewModel.IsStandaloneSqlInstalled)
                    {
                        AddSqlUser();
                    }

                    MainWindowViewModel.IsConnectionToDbBrokent = !CheckConnectionToDb();

                    Navigate("/Views/FinishView.xaml");
                }
                else
                {
                    Navigate("/Views/ErrorView.xaml");
                }
            }
        }

        /// <summary>
        /// Returns true only if a SQL login to the local OBVORA instance opens. Any exception
        /// counts as not connected.
        /// </summary>
        private bool CheckConnectionToDb()
        {
            try
            {
                var user = "obvora_user";
                var pass = "<sql-user-password>";

                var builder = new SqlConnectionStringBuilder
                {
                    DataSource = "(local)\\OBVORA",
                    UserID = user,
                    Password = pass
                };

                // The using block disposes the connection once Open has succeeded. A failed Open
                // throws into the catch block and the method returns false.
                using (var conn = new SqlConnection(builder.ConnectionString))
                {
                    conn.Open();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Connects to the local instance with Windows authentication. IF NOT EXISTS makes a second
        /// run do nothing. CREATE LOGIN does not take variables, so the statement is built as
        /// dynamic SQL, with QUOTENAME bracketing the name and putting single quotes around the
        /// password. The new login is added to the sysadmin server role. Errors are only logged, so
        /// ApplyComplete carries on to the connection test.
        /// </summary>
        private void AddSqlUser()
        {
            try
            {
                using (var conn = new SqlConnection("SERVER=(local)\\OBVORA;Trusted_Connection=Yes;"))
                {
                    var user = "obvora_user";
                    var pass = "<sql-user-password>";
                    var cmd = new SqlCommand(@"IF NOT EXISTS(SELECT principal_id FROM sys.server_principals WHERE name = @user) BEGIN    
	                               DECLARE @sql nvarchar(4000)
	                               SET @sql = N'CREATE LOGIN ' + QUOTENAME(@user) + N' WITH PASSWORD=N' + QUOTENAME(@pass, '''') + N', DEFAULT_DATABASE=[master], CHECK_EXPIRATION=OFF, CHECK_POLICY=OFF'
	                               EXEC (@sql)
	                               EXEC master..sp_addsrvrolemember @loginame = @user, @rolename = N'sysadmin'
                                   END", conn);
                    cmd.Parameters.AddWithValue("@user", user);
                    cmd.Parameters.AddWithValue("@pass", pass);

                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                _bootstrapper.Engine.Log(LogLevel.Error, ex.ToString());
            }
        }

        #endregion Bootstrapper events

        #region helpers

        /// <summary>
        /// The first status text shown before any package name arrives. Install is the fallback for
        /// any other operation type.
        /// </summary>
        private string GetStartMessage()
        {
            if (MainWindowViewModel.OperationType == OperationType.Uninstall)
            {
                return "Przygotowanie do dezinstalacji";
            }
            if (MainWindowViewModel.OperationType == OperationType.Update)
            {
                return "Przygotowanie aktualizacji";
            }
            if (MainWindowViewModel.OperationType == OperationType.Repair)
            {
                return "Przygotowanie do naprawy";
            }

            return "Przygotowanie instalacji";
        }

        /// <summary>
        /// The caller checks ContainsKey on the fixed id first, so the dictionary lookup here finds
        /// its key.
        /// </summary>
        private string GetPackageName(string packageId)
        {
            if (packageId == "ObvoRaUpdaterMsiId" && IsEwiSystem == true)
            {//hide package display name read from bundle
                return "EwiSystem License Manager";
            }
            return _bootstrapperData.Data.Packages[GetFixedPackageId(packageId)].DisplayName;
        }

        /// <summary>
        /// Both bitness builds of the main package share the key "ObvoRaMsiId" in the bundle
        /// data and in the progress index.
        /// </summary>
        private string GetFixedPackageId(string packageId)
        {
            // Every other id is returned unchanged.
            if (packageId == "ObvoRaMsiId_x64")
            {
                return "ObvoRaMsiId";
            }
            return packageId;
        }

        #endregion
    }
}
