/*
 * Returns the initial database version as a System.Version.
 */
using System;
namespace ObvoRa.DataModel.Models.Versions
{
    public interface IObvoRaVersionModel
    {
        Version GetInitialDatabaseVersion();
    }
}
