/*
 * Runs a card monitor's detection loop on a dedicated thread and stops it on request.
 * StartMonitoring attaches a delay handler that sleeps 100 and starts the thread. StopMonitoring
 * clears the monitor's flag, waits for the thread, and aborts it if it has not ended in time.
 */
using System.Threading;
using log4net;

namespace ObvoRa.SCReader.Implementation
{
    public class SmartCardMonitorThread
    {
        private static readonly log4net.ILog Logger = LogManager.GetLogger(typeof(SmartCardMonitorThread)); 

        private Thread _thread = null;
        public ISmartCardMonitor CardMonitor { get; set; }

        public void StartMonitoring()
        {
            Log("StartMonitoring");
            _thread = new Thread(CardMonitor.RunCardDetection);
            // Attached before Start because RunCardDetection throws when no delay handler exists.
            // Each call adds one more handler, so repeated starts lengthen the delay.
            CardMonitor.OnDetectingLoopDelay += () => Thread.Sleep(100);
            Log("StartMonitoring - Start thread");
            _thread.Start();
            Log("StartMonitoring - Exit");
        }

        public void StopMonitoring()
        {
            Log("StopMonitoring");
            CardMonitor.StopCardDetection();
            Log("StopMonitoring - Waiting");
            WaitForThredEnd();
            Log("StopMonitoring - Exit");

        }

        private void WaitForThredEnd()
        {
            if (_thread == null)
            {
                Log("WaitForThredEnd - no thread");
                return;
            }

            Log("WaitForThredEnd");
            bool bThreadEnded = false;
            // Checks 20 times, sleeping Thread.Sleep(100) between checks, for about two seconds in
            // all, for the thread to reach Stopped or Aborted before it is aborted.
            for (int i = 0; i < 20; i++)
            {
                if (_thread.ThreadState == ThreadState.Aborted || _thread.ThreadState == ThreadState.Stopped)
                {
                    Log("WaitForThredEnd - thread stopped");
                    bThreadEnded = true;
                    break;
                }
                Thread.Sleep(100);
            }
            if (bThreadEnded == false)
            {
                Log("WaitForThredEnd - thread abording");
                _thread.Abort();
                Log("WaitForThredEnd - thread aborded");
            }
            // Cleared so that a second StopMonitoring returns at once.
            _thread = null;
            Log("WaitForThredEnd - exit");
        }

        private void Log(string message)
        {
            if (Logger != null)
            {
                Logger.Debug(message);
            }
        }
    }
}
