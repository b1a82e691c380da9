/*
 * Factory contract that builds model objects, either by a unique key or without one, and that
 * reports whether such an object was already created; ClearCache drops whatever it has cached.
 */
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Factories
{
    public interface IModelCreator
    {
        /// <summary>
        /// The keyed overloads also require TKey to be IIdentifiableByString, so every key can
        /// produce a unique string.
        /// </summary>
        T Create<T, TKey>(TKey keyValue) where T : IIdentifiable<T, TKey> where TKey : IUniqueId<TKey>, IIdentifiableByString;
        T Create<T, TKey>() where T : IIdentifiable<T, TKey> where TKey : IUniqueId<TKey>;
        bool IsCreated<T, TKey>(TKey keyValue) where T : IIdentifiable<T, TKey> where TKey : IUniqueId<TKey>, IIdentifiableByString;
        bool IsCreated<T, TKey>() where T : IIdentifiable<T, TKey> where TKey : IUniqueId<TKey>;
        T Create<T>();
        T Create<T, TV>(System.Collections.Generic.IEnumerable<TV> collection);
        void ClearCache();
    }
}
