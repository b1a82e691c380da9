/*
 * Base event data giving the InstallerFrame and source URI, which only this assembly can assign.
 */
using ObvoRa.Installer.BA.Controls;
using System;

namespace ObvoRa.Installer.BA.Navigation
{
    public abstract class NavigationBaseEventArgs
        : EventArgs
    {
        public InstallerFrame Frame { get; internal set; }
        public Uri Source { get; internal set; }
    }
}
