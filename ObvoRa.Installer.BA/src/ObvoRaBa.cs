/*
 * Acts as the WiX managed bootstrapper entry point. Run stores the current WPF dispatcher, reads
 * the command-line switches and works out a three-state flag, which goes into the static
 * ProgressViewModel.IsEwiSystem. The flag comes from a cached JSON file under AppData first and
 * from the current user's registry second. Run then starts either the silent flow (view models
 * plus Engine.Detect) or the interactive Bootstrapper UI. It pumps the dispatcher until a view
 * model calls InvokeShutdown on BootstrapperDispatcher, and only then calls Engine.Quit.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using Newtonsoft.Json;
using ObvoRa.Installer.BA.ViewModels;
using ObvoRa.Installer.BA.Startup;
using UserControl = System.Windows.Controls.UserControl;

namespace ObvoRa.Installer.BA
{
    public class ObvoRaBa : BootstrapperApplication
    {
        /// <summary>
        /// Shape of the JSON cache; only IsEwiSystem is bound, and Json.NET ignores any other
        /// properties in the text by default.
        /// </summary>
        public class MappedFileContentLight
        {
            public bool IsEwiSystem { get; set; }
        }

        /// <summary>
        /// Each argument is lowercased and compared whole, so "/SilentInstall" matches but
        /// "/silentinstall=1" does not.
        /// </summary>
        private const string SilentInstall = "/silentinstall";
        private const string AcceptLicense = "/acceptlicense";
        private bool _acceptLicense;

        /// <summary>
        /// Static so that view models without a bootstrapper reference can end the message loop
        /// started in Run.
        /// </summary>
        public static System.Windows.Threading.Dispatcher BootstrapperDispatcher { get; private set; }

        public bool IsSilentInstall { get; set; }

        protected override void Run()
        {
            // Must be captured on the thread that later calls Dispatcher.Run, otherwise
            // InvokeShutdown from a view model would not stop that loop.
            BootstrapperDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            ProcessCommandLine();

            ProgressViewModel.IsEwiSystem = IsEwiSystem();

            // Silent mode needs both switches; with only /silentinstall, no view model or
            // detection is started here.
            if (IsSilentInstall)
            {
                if (_acceptLicense)
                {
                    RunSilentInstall();
                }
            }
            else
            {
                new Bootstrapper(this).Run();
            }
            // Blocks until InvokeShutdown is called on BootstrapperDispatcher, for example by a
            // Close command.
            System.Windows.Threading.Dispatcher.Run();

            // Reached only after the loop ends, and it reports exit code 0 in every case.
            Engine.Quit(0);
        }
        private void ProcessCommandLine()
        {
            var args = Command.GetCommandLineArgs();
            foreach (var l in args)
            {
                if (!string.IsNullOrEmpty(l) && l.ToLower().Equals(SilentInstall))
                {
                    IsSilentInstall = true;
                }

                if (!string.IsNullOrEmpty(l) && l.ToLower().Equals(AcceptLicense))
                {
                    _acceptLicense = true;
                }
            }
        }

        private void RunSilentInstall()
        {
            // Instances are not stored; they are created only for what their constructors do with
            // this bootstrapper before Detect starts the engine.
            new MainWindowViewModel(this);
            new ProgressViewModel(this);
            Engine.Detect();
        }

        /// <summary>
        /// Tries the cache file first, then HKCU\SOFTWARE\WelraFen\ObvoRa value IsEwiSystem;
        /// returns null when neither source answers or anything throws.
        /// </summary>
        private bool? IsEwiSystem()
        {
            try
            {
                var isEwiSystemFromFile = IsEwiSystemFromFile();

                // A file answer wins even when it is false; only null falls through to the
                // registry.
                if (isEwiSystemFromFile != null)
                {
                    return isEwiSystemFromFile.Value;
                }

                using (RegistryKey environmentKey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true))
                {
                    var welraFenKey = environmentKey.OpenSubKey("WelraFen", false);
                    // SOFTWARE\WelraFen
                    if (welraFenKey == null)
                    {
                        return null;
                    }

                    var obvoRaKey = welraFenKey.OpenSubKey("ObvoRa", false);
                    // SOFTWARE\WelraFen\ObvoRa
                    if (obvoRaKey == null)
                    {
                        return null;
                    }

                    var value = obvoRaKey.GetValue("IsEwiSystem") as string;
                    // SOFTWARE\WelraFen\ObvoRa\IsEwiSystem
                    if (value == null)
                    {
                        return null;
                    }

                    // Only the exact string "1" gives true, so "0" or "true" give false; a
                    // non-string value such as a DWORD is null after "as" and returns null above.
                    bool? ret = value == "1";
                    obvoRaKey.Close();
                    welraFenKey.Close();
                    return ret ?? false;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// BinaryReader.ReadString expects a length-prefixed UTF-8 string, not plain JSON text. A
        /// missing file, invalid JSON, or the JSON text "null" (whose dereference throws) all end
        /// in null.
        /// </summary>
        private bool? IsEwiSystemFromFile()
        {
            try
            {
                string fileName = GetLightFilePath();

                string lightContent = string.Empty;
                using (FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (BinaryReader br = new BinaryReader(fs, System.Text.Encoding.UTF8, false))
                    {
                        lightContent = br.ReadString();
                    }
                }

                if (string.IsNullOrEmpty(lightContent))
                {
                    return null;
                }

                return JsonConvert.DeserializeObject<MappedFileContentLight>(lightContent).IsEwiSystem;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private string GetLightFilePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ObvoRaUpdater", "cacheLight.dat");
        }
    }
}
