/*
 * Resolves model objects from a Unity container and caches them in a MemoryCache, so repeated
 * requests return the same instance. Each Create overload first looks up a key built by a
 * GetInstanceString overload and returns any hit. On a miss it resolves through a NewInstance
 * overload, optionally overriding a dependency with a key or a collection. It then stores the
 * result under a default CacheItemPolicy. Keyed objects are cached per type, key type and the
 * key's unique string, while the keyless and collection overloads keep one instance per type.
 * ClearCache swaps in an empty cache.
 */
using System.Runtime.Caching;
using Unity;
using Unity.Resolution;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models;

namespace ObvoRa.DataModel.Factories
{
    public class ModelCreatorImpl : IModelCreator
    {
        private readonly IUnityContainer _container;
        /// <summary>
        /// Not readonly because ClearCache replaces it with a new instance.
        /// </summary>
        protected MemoryCache _memoryCache = new MemoryCache("ObvoRaCache");

        public ModelCreatorImpl(IUnityContainer container)
        {
            _container = container;
        }

        public T Create<T, TKey>(TKey keyValue) where T : IIdentifiable<T, TKey>
                                                where TKey : IUniqueId<TKey>, IIdentifiableByString
        {
            var modelObject = GetObjectInstance<T, TKey>(keyValue);
            if (!Equals(modelObject, default(T)))
            {
                return modelObject;
            }

            var obj = NewInstance<T, TKey>(keyValue);
            // The new object is cached and returned only if its id equals the requested key.
            // Otherwise default(T) is returned and nothing is stored, so the next call resolves
            // again.
            if (obj.GetId().EqualsId(keyValue))
            {
                CacheItemPolicy policy = new CacheItemPolicy();
                _memoryCache.Set(GetInstanceString<T, TKey>(keyValue), obj, policy);
                return obj;
            }
            return default(T);
        }

        /// <summary>
        /// The cache key here is only T's type name, so one instance of T is shared whatever TKey
        /// is.
        /// </summary>
        public T Create<T, TKey>() where T : IIdentifiable<T, TKey>
                                   where TKey : IUniqueId<TKey>
        {
            var modelObject = GetObjectInstance<T, TKey>();
            if (!Equals(modelObject, default(T)))
            {
                return modelObject;
            }

            var obj = NewInstance<T>();
            // A null result from the container is neither cached nor returned as an object; the
            // caller gets default(T).
            if (!Equals(obj, default(T)))
            {

                CacheItemPolicy policy = new CacheItemPolicy();
                _memoryCache.Set(GetInstanceString<T, TKey>(), obj, policy);
                return obj;
            }

            return default(T);
        }

        /// <summary>
        /// Only inspects the cache and never resolves. It stays false until a keyed Create has
        /// stored the instance, and again after ClearCache.
        /// </summary>
        public bool IsCreated<T, TKey>(TKey keyValue) where T : IIdentifiable<T, TKey>
                                                      where TKey : IUniqueId<TKey>, IIdentifiableByString
        {
            var modelObject = GetObjectInstance<T, TKey>(keyValue);
            if (!Equals(modelObject, default(T)))
            {
                return true;
            }
            return false;
        }

        public bool IsCreated<T, TKey>() where T : IIdentifiable<T, TKey>
                                         where TKey : IUniqueId<TKey>
        {
            var modelObject = GetObjectInstance<T, TKey>();
            if (!Equals(modelObject, default(T)))
            {
                return true;
            }
            return false;
        }

        public T Create<T>()
        {
            var modelObject = GetObjectInstance<T>();
            if (!Equals(modelObject, default(T)))
            {
                return modelObject;
            }

            var obj = NewInstance<T>();
            if (!Equals(obj, default(T)))
            {

                CacheItemPolicy policy = new CacheItemPolicy();
                _memoryCache.Set(GetInstanceString<T>(), obj, policy);
                return obj;
            }

            return default(T);
        }

        /// <summary>
        /// Uses the same cache key as Create&lt;T&gt;(), so once either method has cached a T, the
        /// collection is ignored. For example, a second call with a different collection returns
        /// the object built from the first one.
        /// </summary>
        public T Create<T, TV>(System.Collections.Generic.IEnumerable<TV> collection)
        {
            var modelObject = GetObjectInstance<T>();
            if (!Equals(modelObject, default(T)))
            {
                return modelObject;
            }

            var obj = NewInstance<T, TV>(collection);
            if (!Equals(obj, default(T)))
            {

                CacheItemPolicy policy = new CacheItemPolicy();
                _memoryCache.Set(GetInstanceString<T>(), obj, policy);
                return obj;
            }

            return default(T);
        }

        public void ClearCache()
        {
            // Disposes the old cache first, which drops every cached model before a fresh cache
            // with the same name replaces it.
            _memoryCache.Dispose();
            _memoryCache = new MemoryCache("ObvoRaCache");
        }

        private T GetObjectInstance<T, TKey>(TKey id)
            where T : IIdentifiable<T, TKey>
            where TKey : IUniqueId<TKey>, IIdentifiableByString
        {
            var instance = _memoryCache[GetInstanceString<T, TKey>(id)];
            if (instance != null)
                return (T)instance;
            return default(T);
        }

        private string GetInstanceString<T, TKey>(TKey id)
            where T : IIdentifiable<T, TKey>
            where TKey : IUniqueId<TKey>, IIdentifiableByString
        {
            // The key has the form full name of T, "_", full name of the key's runtime type, "_",
            // unique string. Equal unique strings from different key types therefore map to
            // different entries.
            return typeof(T) + "_" + id.GetType() + "_" + id.GetUniqueString();
        }

        private T GetObjectInstance<T, TKey>()
            where T : IIdentifiable<T, TKey>
            where TKey : IUniqueId<TKey>
        {
            var instance = _memoryCache[GetInstanceString<T, TKey>()];
            if (instance != null)
                return (T)instance;
            return default(T);
        }

        private T GetObjectInstance<T>()
        {
            var instance = _memoryCache[GetInstanceString<T>()];
            if (instance != null)
                return (T)instance;
            return default(T);
        }

        private string GetInstanceString<T, TKey>()
            where T : IIdentifiable<T, TKey>
            where TKey : IUniqueId<TKey>
        {
            return typeof(T).ToString();
        }

        private string GetInstanceString<T>()
        {
            return typeof(T).ToString();
        }

        private T NewInstance<T, TKey>(TKey keyValue)
        {
            // The override supplies keyValue wherever the resolved object graph asks for a TKey
            // dependency.
            return _container.Resolve<T>(new DependencyOverride(typeof(TKey), keyValue));
        }

        private T NewInstance<T>()
        {
            return _container.Resolve<T>();
        }

        private T NewInstance<T, TV>(System.Collections.Generic.IEnumerable<TV> obj)
        {
            // The override is keyed on IEnumerable<TV>, so it applies to dependencies of that
            // type.
            return _container.Resolve<T>(new DependencyOverride(typeof(System.Collections.Generic.IEnumerable<TV>), obj));
        }
    }
}
