/*
 * Holds one process-wide Unity container that callers assign, and ResolveType returns default(T),
 * which is null for reference types, until it is set.
 */
namespace ObvoRa.DataModel.Helpers
{
    using Unity;

    public static class UnityContainerHelper
    {
        public static IUnityContainer Container { private get; set; }

        public static T ResolveType<T>()
        {
            return Container == null ? default(T) : Container.Resolve<T>();
        }
    }
}
