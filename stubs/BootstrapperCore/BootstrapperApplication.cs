// Stand-in for WiX BootstrapperCore's BootstrapperApplication (the base class Burn hosts).
// Burn isn't here: the host sets Command, and the stand-in Engine raises the events.
using System;
using System.Reflection;

namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    public abstract class BootstrapperApplication
    {
        protected BootstrapperApplication()
        {
            Engine = new Engine(this);
        }

        public Engine Engine { get; }

        public Command Command { get; set; } = new Command();

        public event EventHandler<DetectRelatedMsiPackageEventArgs> DetectRelatedMsiPackage;
        public event EventHandler<DetectPackageCompleteEventArgs> DetectPackageComplete;
        public event EventHandler<DetectRelatedBundleEventArgs> DetectRelatedBundle;
        public event EventHandler<DetectCompleteEventArgs> DetectComplete;
        public event EventHandler<PlanBeginEventArgs> PlanBegin;
        public event EventHandler<PlanPackageBeginEventArgs> PlanPackageBegin;
        public event EventHandler<PlanPackageCompleteEventArgs> PlanPackageComplete;
        public event EventHandler<PlanCompleteEventArgs> PlanComplete;
        public event EventHandler<ApplyCompleteEventArgs> ApplyComplete;
        public event EventHandler<ExecuteMsiMessageEventArgs> ExecuteMsiMessage;
        public event EventHandler<ExecuteProgressEventArgs> ExecuteProgress;
        public event EventHandler<ExecutePackageCompleteEventArgs> ExecutePackageComplete;
        public event EventHandler<ProgressEventArgs> Progress;
        public event EventHandler<CacheAcquireProgressEventArgs> CacheAcquireProgress;
        public event EventHandler<CacheCompleteEventArgs> CacheComplete;
        public event EventHandler<ErrorEventArgs> Error;

        protected abstract void Run();

        /// <summary>
        /// Raises the event named after the arguments' type (XEventArgs raises X).
        /// </summary>
        internal void Raise(EventArgs e)
        {
            var name = e.GetType().Name.Replace("EventArgs", "");
            // Unlike the library, where Burn calls the application's protected On… methods, this
            // stub finds the event's private delegate field by name. If no handler is attached,
            // that field is null and nothing runs.
            var field = typeof(BootstrapperApplication).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            (field.GetValue(this) as Delegate)?.DynamicInvoke(this, e);
        }
    }
}
