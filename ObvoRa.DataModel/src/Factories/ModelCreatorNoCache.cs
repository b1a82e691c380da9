/*
 * Implements the same IModelCreator contract as the caching creator but keeps nothing between
 * calls. Every Create overload resolves a fresh object from the Unity container, passing the key
 * or collection as a dependency override where one is given. As a result IsCreated always reports
 * false and ClearCache does nothing.
 */
using System.Collections.Generic;
using Unity;
using Unity.Resolution;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Factories
{
    public class ModelCreatorNoCache : IModelCreator
    {
        private readonly IUnityContainer _container;

        public ModelCreatorNoCache(IUnityContainer container)
        {
            _container = container;
        }

        public T Create<T, TKey>(TKey keyValue) where T : IIdentifiable<T, TKey>
                                                where TKey : IUniqueId<TKey>, IIdentifiableByString
        {
            // Unlike the caching creator, the resolved object's id is not checked against
            // keyValue; whatever the container builds is returned.
            var obj = NewInstance<T, TKey>(keyValue);
            return obj;
        }

        public T Create<T, TKey>() where T : IIdentifiable<T, TKey>
                                   where TKey : IUniqueId<TKey>
        {
            var obj = NewInstance<T>();
            return obj;
        }

        public bool IsCreated<T, TKey>(TKey keyValue) where T : IIdentifiable<T, TKey>
                                                      where TKey : IUniqueId<TKey>, IIdentifiableByString
        {
            // Always false because no instance is retained between calls.
            return false;
        }

        public bool IsCreated<T, TKey>() where T : IIdentifiable<T, TKey>
                                         where TKey : IUniqueId<TKey>
        {
            return false;
        }

        public T Create<T>()
        {
            var obj = NewInstance<T>();
            return obj;
        }

        /// <summary>
        /// Each call builds a new object around the collection it receives, so different
        /// collections never share a result.
        /// </summary>
        public T Create<T, TV>(IEnumerable<TV> collection)
        {
            var obj = NewInstance<T, TV>(collection);
            return obj;
        }

        /// <summary>
        /// Empty because there is no cache to clear.
        /// </summary>
        public void ClearCache()
        {
        }

        private T NewInstance<T, TKey>(TKey keyValue)
        {
            return _container.Resolve<T>(new DependencyOverride(typeof(TKey), keyValue));
        }

        private T NewInstance<T>()
        {
            return _container.Resolve<T>();
        }

        private T NewInstance<T, TV>(IEnumerable<TV> obj)
        {
            return _container.Resolve<T>(new DependencyOverride(typeof(IEnumerable<TV>), obj));
        }
    }
}
