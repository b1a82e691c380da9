/*
 * A long-running task with a title: DoWork runs it, ProgressEvent reports percent and text, and
 * InterruptProcess stops it.
 */
using ObvoRa.DataModel.Containers.ProgressWorker;
using ObvoRa.DataModel.Delegates;

namespace ObvoRa.DataModel.Interfaces
{
    public interface IProgressTaskModel
    {
        void InterruptProcess();
        event ProgressEvent ProgressEvent;
        void DoWork();
        ReportMessage ReportMessage { get; }
        string Title { get; }
    }
}
