/*
 * Event data carrying a fragment string that only this assembly can set.
 */
using System;

namespace ObvoRa.Installer.BA.Navigation
{
    public class FragmentNavigationEventArgs
        : EventArgs
    {
        public string Fragment { get; internal set; }
    }
}
