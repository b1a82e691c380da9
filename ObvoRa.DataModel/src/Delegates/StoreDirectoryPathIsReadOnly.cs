/*
 * Same shape as the other store-directory callbacks: sender, path and exception in, string out.
 */
using System;

namespace ObvoRa.DataModel.Delegates
{
    public delegate string StoreDirectoryPathIsReadOnly(object sender, string directoryPath, Exception ex);
}
