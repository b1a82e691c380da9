/*
 * Generic storage for user-modified events of any type derived from BaseEvent, loading them all
 * and adding, updating or deleting them as collections.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    /// <summary>
    /// The constraint lets implementations use BaseEvent members on TEventType.
    /// </summary>
    public interface IUserModifiedEventsStorage<TEventType> where TEventType : BaseEvent
    {
        ICollection<TEventType> LoadUserModifiedEvents();

        void AddRange(ICollection<TEventType> userModifiedEvents);

        void UpdateRange(ICollection<TEventType> userModifiedEvents);

        void DeleteRange(ICollection<TEventType> userModifiedEvents);
    }
}
