using System;
using System.ComponentModel;

namespace ObvoRa.DataModel.Extensions
{
    public static class WeakHandlerExtension
    {
        /// <summary>
        /// Wraps an instance handler so the event source holds the subscriber only weakly; once the
        /// subscriber is collected the wrapper does nothing.
        /// </summary>
        public static PropertyChangedEventHandler WeakHandler<TArgs>(this object subscriber, Action<object, TArgs> handler)
            where TArgs : PropertyChangedEventArgs
        {
            if (handler.Target == null)
            {
                return (sender, e) => handler(sender, (TArgs)e);
            }

            var target = new WeakReference(handler.Target);
            var method = handler.Method;
            return (sender, e) =>
            {
                var alive = target.Target;
                if (alive != null)
                {
                    method.Invoke(alive, new object[] { sender, e });
                }
            };
        }
    }
}
