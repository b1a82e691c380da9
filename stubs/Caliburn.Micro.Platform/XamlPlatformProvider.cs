// Stand-in for Caliburn.Micro's WPF platform provider: Execute.OnUIThread and BeginOnUIThread run on
// the dispatcher of the thread that initialized the bootstrapper.
using System;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    public class XamlPlatformProvider : DefaultPlatformProvider
    {
        private readonly Dispatcher _dispatcher = Dispatcher.CurrentDispatcher;

        public override void OnUIThread(Action action)
        {
            if (_dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                _dispatcher.Invoke(action);
            }
        }

        public override void BeginOnUIThread(Action action)
        {
            _dispatcher.BeginInvoke(action);
        }
    }
}
