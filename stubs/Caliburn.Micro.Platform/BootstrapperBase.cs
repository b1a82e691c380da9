// Stand-in for Caliburn.Micro's WPF BootstrapperBase: Initialize puts UI-thread work on the calling thread's
// dispatcher, points IoC at the subclass's container, gives ViewLocator the subclass's assemblies and runs
// Configure. It never hooks an Application.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Caliburn.Micro
{
    public abstract class BootstrapperBase
    {
        protected BootstrapperBase(bool useApplication = true)
        {
        }

        protected void Initialize()
        {
            PlatformProvider.Current = new XamlPlatformProvider();
            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            // Asked for when a view is first located, not here.
            ViewLocator.SelectAssemblies = SelectAssemblies;
            Configure();
        }

        protected virtual void Configure()
        {
        }

        protected virtual IEnumerable<Assembly> SelectAssemblies()
        {
            return new[] { GetType().Assembly };
        }

        protected virtual object GetInstance(Type service, string key)
        {
            return Activator.CreateInstance(service);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type service)
        {
            return new[] { GetInstance(service, null) };
        }
    }
}
