/*
 * Event data carrying a navigation's exception; handlers can set Handled, and only this assembly
 * sets Error.
 */
using System;

namespace ObvoRa.Installer.BA.Navigation
{
    public class NavigationFailedEventArgs
        : NavigationBaseEventArgs
    {
        public Exception Error { get; internal set; }

        public bool Handled { get; set; }
    }
}
