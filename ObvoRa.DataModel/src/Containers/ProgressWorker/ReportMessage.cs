/*
 * Carries one report: a flag saying whether to show it, a message text and title, and an optional
 * exception, all starting as false or null.
 */
using System;

namespace ObvoRa.DataModel.Containers.ProgressWorker
{
    public class ReportMessage
    {
        public bool ShowMessage { get; set; } = false;
        public string Message { get; set; } = null;
        public string MessageTitle { get; set; } = null;
        public Exception Exception { get; set; } = null;
    }
}
