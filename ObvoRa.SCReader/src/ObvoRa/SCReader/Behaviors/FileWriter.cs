namespace ObvoRa.SCReader.Behaviors
{
    using log4net;
    using ObvoRa.SCReader.Delegates;
    using System;
    using System.IO;

    public class FileWriter : IFileWriter
    {
        public event WriteException WriteExceptionEventHandler;

        public ILog Logger { get; set; }

        /// <summary>
        /// Write a byte array to a given file. 
        /// If the content can't be written and no external handler is subscribed, the exception is rethrown.
        /// A subscribed handler may return another file path to retry with, or null to give up.
        /// </summary>
        /// <param name="filePath">The file path of the file to write.</param>
        /// <param name="bytes">The binary content to write.</param>
        /// <returns>returns the filepath, where the file was written to, or null if the handler gave up.</returns>
        public string WriteAllBytes(string filePath, byte[] bytes)
        {
            string destinationFile = filePath;

            // Loops until a write succeeds or the handler returns null; a handler that keeps
            // returning failing paths keeps this looping.
            while (destinationFile != null)
            {
                try
                {
                    File.WriteAllBytes(destinationFile, bytes);
                    return destinationFile;
                }
                catch (Exception ex)
                {
                    // The subscriber check is made on every failure, so a handler removed mid-loop
                    // turns the next failure into a rethrow.
                    if (CallExternalHandler()) // if an external handler subscribed, call it
                    {
                        if (this.Logger != null)
                        {
                            // Logged at debug level only, because the handler is expected to deal
                            // with the failure.
                            Logger.Debug(ex);
                        }
                        destinationFile = OnWriteExceptionEventHandler(destinationFile, ex);
                    }
                    else
                    {
                        if (this.Logger != null)
                        {
                            Logger.Error(ex);
                        }
                        // Bare throw keeps the original stack trace.
                        throw; // otherwise rethrow
                    }
                }
            }
            // Reached only when the handler returned null.
            return null;
        }

        private bool CallExternalHandler()
        {
            return this.WriteExceptionEventHandler != null;
        }

        private string OnWriteExceptionEventHandler(string filePath, Exception ex)
        {
            if (this.WriteExceptionEventHandler != null)
            {
                return this.WriteExceptionEventHandler(this, filePath, ex);
            }
            return null;
        }
    }
}
