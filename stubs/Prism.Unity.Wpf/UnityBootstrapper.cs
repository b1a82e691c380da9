// Stand-in for Prism.Unity's UnityBootstrapper: Run builds the Unity container, lets the application
// register its types, creates the shell and initializes it.
using System.Windows;
using Unity;

namespace Prism.Unity
{
    public abstract class UnityBootstrapper
    {
        public IUnityContainer Container { get; private set; }

        protected DependencyObject Shell { get; set; }

        public void Run()
        {
            Container = new UnityContainer();
            ConfigureContainer();
            Shell = CreateShell();
            if (Shell != null)
            {
                InitializeShell();
            }
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void ConfigureContainer()
        {
        }

        protected virtual void InitializeShell()
        {
        }
    }
}
