using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BraveRex.Support
{
    /// <summary>
    /// Property names taken from lambda expressions, for change notifications.
    /// </summary>
    public static class FuncCaller
    {
        /// <summary>
        /// The dotted member path of the expression, e.g. "Issues.Count" for _ => _.Issues.Count.
        /// </summary>
        public static string GetFullPropertyName<T, R>(Expression<Func<T, R>> expression)
        {
            var names = new List<string>();
            Expression body = expression.Body;
            // A value-type result may come wrapped in a conversion.
            if (body is UnaryExpression unary)
                body = unary.Operand;
            for (var member = body as MemberExpression; member != null; member = member.Expression as MemberExpression)
                names.Insert(0, member.Member.Name);
            return string.Join(".", names);
        }
    }
}
