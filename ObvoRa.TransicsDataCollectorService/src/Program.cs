/*
 * Runs the collector as a Windows service through Topshelf, with HostService built by a Unity
 * container. Startup blocks on HostService's asynchronous Start under a 30-second start timeout,
 * Stop is passed straight through, and every service name comes from the ServiceName app setting.
 */
using Unity;
using ObvoRa.TransicsDataCollectorService.Infrastructure;
using System;
using System.Configuration;
using Topshelf;
using Topshelf.ServiceConfigurators;
using Topshelf.Unity;

namespace ObvoRa.TransicsDataCollectorService
{
    class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                var exitCode = HostFactory.Run(hostConfigurator =>
                {
                    hostConfigurator.SetStartTimeout(new TimeSpan(0, 0, 0, 30));
                    var container = new UnityContainer();
                    hostConfigurator.UseUnityContainer(container);
                    hostConfigurator.Service<HostService>((ServiceConfigurator<HostService> s) =>
                    {
                        s.ConstructUsingUnityContainer();
                        s.WhenStarted((tc) =>
                        {
                            // Blocking makes Topshelf count the service as started only after the
                            // asynchronous Start completes, and lets its exceptions reach the
                            // host.
                            tc.Start().GetAwaiter().GetResult();
                        });
                        s.WhenStopped((tc) =>
                        {
                            tc.Stop();
                        });
                    });


                    // Hyphens become spaces for display text, so a ServiceName of A-B shows as A
                    // B, while the service name keeps them.
                    hostConfigurator.SetDescription(ConfigurationManager.AppSettings["ServiceName"].Replace("-", " "));
                    hostConfigurator.SetDisplayName(ConfigurationManager.AppSettings["ServiceName"].Replace("-", " "));
                    hostConfigurator.SetServiceName(ConfigurationManager.AppSettings["ServiceName"]);

                });
                
                return (int)exitCode;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            return 0;
        }
    }
}
