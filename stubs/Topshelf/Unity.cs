// Stand-in for Topshelf.Unity: builds the service from the Unity container given to the host.
using System;
using Topshelf.ServiceConfigurators;
using Unity;

namespace Topshelf.Unity
{
    public static class UnityHostExtensions
    {
        public static HostConfigurator UseUnityContainer(this HostConfigurator host, IUnityContainer container)
        {
            host.Container = container;
            return host;
        }

        public static ServiceConfigurator<T> ConstructUsingUnityContainer<T>(this ServiceConfigurator<T> s) where T : class
        {
            var container = s.Host.Container as IUnityContainer
                ?? throw new InvalidOperationException("UseUnityContainer must be called before ConstructUsingUnityContainer");
            s.ConstructUsing(() => container.Resolve<T>());
            return s;
        }
    }
}
