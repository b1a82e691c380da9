/*
 * Write-failure handler: FileWriter retries with the returned path and stops on null.
 */
namespace ObvoRa.SCReader.Delegates
{
    using System;

    public delegate string WriteException(object sender, string filePath, Exception ex);
}
