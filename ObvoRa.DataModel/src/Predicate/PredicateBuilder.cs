/*
 * Builds boolean predicate expression trees over one type by joining two lambdas with
 * short-circuit OR or AND into a single lambda. True and False give neutral seeds to start such a
 * chain.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace ObvoRa.DataModel.Predicate
{
    public static class PredicateBuilder
    {
        public static Expression<Func<T, bool>> True<T>() { return f => true; }
        public static Expression<Func<T, bool>> False<T>() { return f => false; }

        public static Expression<Func<T, bool>> Or<T>(
            this Expression<Func<T, bool>> expr1,
            Expression<Func<T, bool>> expr2)
        {
            // Invoking expr2 with expr1's parameters binds both bodies to one parameter, so the
            // result stays a one-argument lambda and expr2's own parameter never appears in it.
            var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
            return Expression.Lambda<Func<T, bool>>
                  (Expression.OrElse(expr1.Body, invokedExpr), expr1.Parameters);
        }

        public static Expression<Func<T, bool>> And<T>(
            this Expression<Func<T, bool>> expr1,
            Expression<Func<T, bool>> expr2)
        {
            var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
            return Expression.Lambda<Func<T, bool>>
                  (Expression.AndAlso(expr1.Body, invokedExpr), expr1.Parameters);
        }
   }
}
