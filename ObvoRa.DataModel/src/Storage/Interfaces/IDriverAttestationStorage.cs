/*
 * Loads a driver's attestations between two times, adds or updates a collection of them, and
 * removes them by driver and event periods rather than by object.
 */
using ObvoRa.DataModel.Containers.Attestation;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Events;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    public interface IDriverAttestationStorage
    {
        ICollection<DriverAttestation> LoadAttestations(Driver driver, DateTime startTime, DateTime endTime);

        void AddOrUpdate(ICollection<DriverAttestation> attestations);

        void Remove(Driver driver, List<DriverEventsPeriod> periods);
    }
}
