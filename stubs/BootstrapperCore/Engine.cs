// Stand-in for WiX BootstrapperCore's Engine (the calls a bootstrapper application makes into Burn).
// Records each call in Calls; Raise sends an engine event to the application.
using System;
using System.Collections.Generic;

namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    public class Engine
    {
        private readonly BootstrapperApplication _application;

        internal Engine(BootstrapperApplication application)
        {
            _application = application;
        }

        public List<string> Calls { get; } = new List<string>();

        /// <summary>
        /// Burn's built-in RebootPending is always defined; "0" means no restart is outstanding.
        /// </summary>
        public Dictionary<string, string> StringVariables { get; } = new Dictionary<string, string> { { "RebootPending", "0" } };

        public void Detect() => Calls.Add("Detect");

        public void Plan(LaunchAction action) => Calls.Add("Plan " + action);

        public void Apply(IntPtr hwndParent) => Calls.Add("Apply");

        public void Quit(int exitCode) => Calls.Add("Quit " + exitCode);

        public void Log(LogLevel level, string message) => Calls.Add("Log " + level + " " + message);

        public void Raise(EventArgs e) => _application.Raise(e);
    }
}
