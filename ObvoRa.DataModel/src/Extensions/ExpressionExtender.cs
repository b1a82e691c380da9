using System;
using System.Linq.Expressions;
using Caliburn.Micro;

namespace ObvoRa.DataModel.Extensions
{
    public static class ExpressionExtender
    {
        /// <summary>
        /// The name of the property the expression reads, e.g. "IsActive" for () => vehicle.IsActive.
        /// </summary>
        public static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            return property.GetMemberInfo().Name;
        }
    }
}
