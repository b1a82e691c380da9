/*
 * Store-directory callback that takes the sender, a directory path and an exception, and returns a
 * string.
 */
using System;

namespace ObvoRa.DataModel.Delegates
{
    public delegate string StoreDirectoryPathNoPermission(object sender, string directoryPath, Exception ex);
}
