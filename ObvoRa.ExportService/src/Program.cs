/*
 * Runs the export service under Topshelf: a Unity container builds HostingConfiguration, whose
 * Start and Stop follow the service's start and stop. Topshelf's exit code becomes the process
 * exit code, and an escaping exception is printed to the console and gives 0.
 */
using ObvoRa.ExportService.Infrastructure;
using System;
using Topshelf;
using Topshelf.Unity;
using Unity;

namespace ObvoRa.ExportService
{
    class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                var exitCode = HostFactory.Run(hostConfigurator =>
                {
                    var container = new UnityContainer();
                    // The container is attached first so that ConstructUsingUnityContainer below
                    // can resolve HostingConfiguration from it.
                    hostConfigurator.UseUnityContainer(container);
                    hostConfigurator.Service<HostingConfiguration>(s =>
                    {
                        s.ConstructUsingUnityContainer();
                        s.WhenStarted(tc => tc.Start());
                        s.WhenStopped(tc => tc.Stop());
                    });
                    hostConfigurator.SetServiceName("ObvoRa.ExportService");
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
