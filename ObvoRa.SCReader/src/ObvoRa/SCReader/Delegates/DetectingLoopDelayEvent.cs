/*
 * Callback signature with no arguments and no return value, raised by ISmartCardMonitor.
 */
namespace ObvoRa.SCReader.Delegates
{
    public delegate void DetectingLoopDelayEvent();
}
