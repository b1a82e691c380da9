// Stand-in for Topshelf's HostFactory, HostConfigurator, ServiceControl, HostControl and TopshelfExitCode.
// Runs the service in the console: builds it, calls Start, waits for Ctrl+C or the end of standard input, calls Stop.
using System;
using System.Threading;
using Topshelf.ServiceConfigurators;

namespace Topshelf
{
    public enum TopshelfExitCode { Ok, AbnormalExit, StartServiceFailed, StopServiceFailed, UnhandledServiceException }

    public interface ServiceControl
    {
        bool Start(HostControl hostControl);
        bool Stop(HostControl hostControl);
    }

    public interface HostControl
    {
        void Stop();
    }

    public class HostConfigurator
    {
        internal string Name, DisplayName, Description;
        internal TimeSpan StartTimeout = TimeSpan.FromSeconds(30);
        internal object Container;
        internal Func<HostControl, bool> OnStart, OnStop;

        public void SetServiceName(string name) { Name = name; }
        public void SetDisplayName(string name) { DisplayName = name; }
        public void SetDescription(string description) { Description = description; }
        public void SetStartTimeout(TimeSpan timeout) { StartTimeout = timeout; }
        /// <summary>
        /// This does nothing here, while Topshelf records LocalSystem as the account for the
        /// Windows service it installs.
        /// </summary>
        public void RunAsLocalSystem() { }

        public void Service<T>() where T : class, ServiceControl, new()
        {
            T service = null;
            OnStart = hc => (service = new T()).Start(hc);
            OnStop = hc => service == null || service.Stop(hc);
        }

        public void Service<T>(Action<ServiceConfigurator<T>> configure) where T : class
        {
            var serviceConfigurator = new ServiceConfigurator<T>(this);
            configure(serviceConfigurator);
            T service = null;
            OnStart = hc =>
            {
                service = (serviceConfigurator.Factory ?? throw new InvalidOperationException("No way to build " + typeof(T).Name + " was given"))();
                return serviceConfigurator.Start == null || serviceConfigurator.Start(service, hc);
            };
            OnStop = hc => service == null || serviceConfigurator.Stop == null || serviceConfigurator.Stop(service, hc);
        }
    }

    public static class HostFactory
    {
        /// <summary>
        /// The command line is ignored and the service always runs in the console. Topshelf also
        /// handles verbs such as install, uninstall, start and stop.
        /// </summary>
        public static TopshelfExitCode Run(Action<HostConfigurator> configure)
        {
            var configurator = new HostConfigurator();
            configure(configurator);
            if (configurator.OnStart == null) throw new InvalidOperationException("No service was configured");
            var name = configurator.Name ?? AppDomain.CurrentDomain.FriendlyName;
            var stop = new ManualResetEvent(false);
            var control = new Control(stop);
            ConsoleCancelEventHandler onCancel = (o, e) => { e.Cancel = true; stop.Set(); };
            Console.CancelKeyPress += onCancel;
            try
            {
                Console.WriteLine("{0}: starting (Ctrl+C or end of input stops it)", name);
                var started = false;
                Exception failure = null;
                var start = new Thread(() => { try { started = configurator.OnStart(control); } catch (Exception e) { failure = e; } }) { IsBackground = true };
                start.Start();
                if (!start.Join(configurator.StartTimeout) || failure != null || !started)
                {
                    Console.Error.WriteLine("{0}: start failed{1}", name, failure == null ? "" : ": " + failure);
                    return TopshelfExitCode.StartServiceFailed;
                }
                Console.WriteLine("{0}: started", name);
                new Thread(() => { try { while (Console.In.ReadLine() != null) { } } catch { } stop.Set(); }) { IsBackground = true }.Start();
                WatchSignals(stop);
                stop.WaitOne();
                Console.WriteLine("{0}: stopping", name);
                return configurator.OnStop(control) ? TopshelfExitCode.Ok : TopshelfExitCode.StopServiceFailed;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("{0}: {1}", name, e);
                return TopshelfExitCode.UnhandledServiceException;
            }
            finally { Console.CancelKeyPress -= onCancel; }
        }

        // Under Mono, Console.CancelKeyPress only works on a terminal: SIGINT and SIGTERM are also caught through Mono.Posix.
        static void WatchSignals(ManualResetEvent stop)
        {
            const string posix = ", Mono.Posix, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";
            var unixSignal = Type.GetType("Mono.Unix.UnixSignal" + posix);
            var signum = Type.GetType("Mono.Unix.Native.Signum" + posix);
            if (unixSignal == null || signum == null) return;
            var signals = Array.CreateInstance(unixSignal, 2);
            signals.SetValue(Activator.CreateInstance(unixSignal, Enum.Parse(signum, "SIGINT")), 0);
            signals.SetValue(Activator.CreateInstance(unixSignal, Enum.Parse(signum, "SIGTERM")), 1);
            var waitAny = unixSignal.GetMethod("WaitAny", new[] { signals.GetType() });
            new Thread(() => { waitAny.Invoke(null, new object[] { signals }); stop.Set(); }) { IsBackground = true }.Start();
        }

        class Control : HostControl
        {
            readonly ManualResetEvent _stop;
            public Control(ManualResetEvent stop) { _stop = stop; }
            public void Stop() { _stop.Set(); }
        }
    }
}

namespace Topshelf.ServiceConfigurators
{
    public class ServiceConfigurator<T> where T : class
    {
        internal readonly HostConfigurator Host;
        internal Func<T> Factory;
        internal Func<T, HostControl, bool> Start, Stop;

        internal ServiceConfigurator(HostConfigurator host) { Host = host; }

        internal void ConstructUsing(Func<T> factory) { Factory = factory; }
        public void WhenStarted(Action<T> start) { Start = (s, hc) => { start(s); return true; }; }
        public void WhenStopped(Action<T> stop) { Stop = (s, hc) => { stop(s); return true; }; }
    }
}
