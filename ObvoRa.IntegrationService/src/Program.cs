using Topshelf;

namespace ObvoRa.IntegrationService
{
    class Program
    {
        /// <summary>
        /// Runs HostingConfiguration as a Windows service under the LocalSystem account. The
        /// Topshelf exit code is cast to int and becomes the process exit code.
        /// </summary>
        static int Main(string[] args)
        {
            return (int) HostFactory.Run(x =>
            {
                x.Service<HostingConfiguration>();
                x.RunAsLocalSystem();

                x.SetDescription("ObvoRa serwis integracyjny");
                x.SetDisplayName("ObvoRa.IntegrationService");
                x.SetServiceName("ObvoRa.IntegrationService");
            });
        }
    }
}
