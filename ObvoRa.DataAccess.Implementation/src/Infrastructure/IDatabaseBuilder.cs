/*
 * Declares one generic index call that takes a key-column expression and any number of
 * included-column expressions, and returns a string.
 */
using System.Linq.Expressions;

namespace ObvoRa.DataAccess.Implementation.Infrastructure
{
    public interface IDatabaseBuilder
    {
        string CreateIndex<T>(Expression<System.Func<T, object>> columnIndex, params Expression<System.Func<T, object>>[] columnIncludeIndex);
    }
}
