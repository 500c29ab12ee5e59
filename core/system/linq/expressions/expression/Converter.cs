/*
 * Turns a predicate lambda into dynamic LINQ text by walking its expression tree on a worker
 * thread. SerializeAsync writes the parameter name and the arrow, then Write recurses over the
 * body. At each node, UsesParameter decides whether the subtree can be run now and written as a
 * value through Literal, or must be written node by node. A node that Write or Literal cannot
 * handle throws NotSupportedException, which SerializeAsync turns into a null result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace com.galnotia.sw.core.system.linq.expressions.expression
{
    /// <summary>
    /// Writes a predicate lambda as text in the dynamic LINQ syntax, e.g.
    /// x => (x.Name == "a") && (x.Id != "…"), for the back end to parse.
    /// </summary>
    public static class Converter
    {
        /// <summary>
        /// Only comparisons and the short-circuit &amp;&amp; and || are mapped, so a binary node
        /// such as Add or a non-short-circuit &amp; that reads the parameter falls to Write's
        /// default case and throws.
        /// </summary>
        private static readonly Dictionary<ExpressionType, string> Operators = new Dictionary<ExpressionType, string>
        {
            { ExpressionType.Equal, "==" }, { ExpressionType.NotEqual, "!=" },
            { ExpressionType.LessThan, "<" }, { ExpressionType.LessThanOrEqual, "<=" },
            { ExpressionType.GreaterThan, ">" }, { ExpressionType.GreaterThanOrEqual, ">=" },
            { ExpressionType.AndAlso, "&&" }, { ExpressionType.OrElse, "||" }
        };

        /// <summary>
        /// These string instance methods are written as calls only when they take exactly one
        /// argument.
        /// </summary>
        private static readonly string[] StringMethods = { "Contains", "StartsWith", "EndsWith" };

        /// <summary>
        /// The lambda as text, or null when it holds a part that cannot be written.
        /// </summary>
        public static async Task<string> SerializeAsync<T>(Expression<Func<T, bool>> Expression)
        {
            // Task.Run moves the tree walk, and any compiling of captured values, off the caller's
            // thread.
            return await Task.Run(() =>
            {
                try
                {
                    // A Func<T, bool> lambda has exactly one parameter. For example, x => x.Name
                    // == name, with name holding "a", gives x => x.Name == "a".
                    return $"{Expression.Parameters[0].Name} => {Write(Expression.Body)}";
                }
                catch
                {
                    // A NotSupportedException from Write or Literal ends here as null, and so does
                    // any failure while compiling or invoking a captured subtree.
                    return null;
                }
                finally
                {
                }
            });
        }

        private static string Write(Expression Node)
        {
            // Whatever does not read the parameter, such as a captured variable, is written as its value.
            if (!UsesParameter(Node))
                return Literal(Expression.Lambda(Node).Compile().DynamicInvoke());

            switch (Node)
            {
                case ParameterExpression Parameter:
                    return Parameter.Name;
                case MemberExpression Member:
                    return $"{Write(Member.Expression)}.{Member.Member.Name}";
                // The operand is wrapped in parentheses, so negating a whole && or || keeps its
                // grouping.
                case UnaryExpression Unary when Unary.NodeType == ExpressionType.Not:
                    return $"!({Write(Unary.Operand)})";
                // Casts are dropped and only the operand is written, so a compared member appears
                // without its conversion.
                case UnaryExpression Unary when Unary.NodeType == ExpressionType.Convert || Unary.NodeType == ExpressionType.ConvertChecked:
                    return Write(Unary.Operand);
                // A non-null Object leaves out static string methods. An argument that does not
                // read the parameter goes through Literal, so StartsWith("G") becomes
                // x.Name.StartsWith("G").
                case MethodCallExpression Call when Call.Object != null && Call.Method.DeclaringType == typeof(string) && StringMethods.Contains(Call.Method.Name) && Call.Arguments.Count == 1:
                    return $"{Write(Call.Object)}.{Call.Method.Name}({Write(Call.Arguments[0])})";
                // Both sides are parenthesized, so a || nested under an && stays grouped as it was
                // in the tree.
                case BinaryExpression Binary when Binary.NodeType == ExpressionType.AndAlso || Binary.NodeType == ExpressionType.OrElse:
                    return $"({Write(Binary.Left)}) {Operators[Binary.NodeType]} ({Write(Binary.Right)})";
                case BinaryExpression Binary when Operators.ContainsKey(Binary.NodeType):
                    return $"{Write(Binary.Left)} {Operators[Binary.NodeType]} {Write(Binary.Right)}";
                default:
                    throw new NotSupportedException($"Expression {Node.NodeType} cannot be written");
            }
        }

        /// <summary>
        /// True when a ParameterExpression lies below Node through member, unary, binary or call
        /// nodes. Any other node kind counts as not reading the parameter, so Write tries to
        /// compile it as a value.
        /// </summary>
        private static bool UsesParameter(Expression Node)
        {
            switch (Node)
            {
                case ParameterExpression _:
                    return true;
                case MemberExpression Member:
                    // A static member has no Expression, so it counts as not reading the parameter
                    // and is evaluated to its value.
                    return Member.Expression != null && UsesParameter(Member.Expression);
                case UnaryExpression Unary:
                    return UsesParameter(Unary.Operand);
                case BinaryExpression Binary:
                    return UsesParameter(Binary.Left) || UsesParameter(Binary.Right);
                case MethodCallExpression Call:
                    return (Call.Object != null && UsesParameter(Call.Object)) || Call.Arguments.Any(UsesParameter);
                default:
                    return false;
            }
        }

        private static string Literal(object Value)
        {
            switch (Value)
            {
                case null:
                    return "null";
                case bool Boolean:
                    return Boolean ? "true" : "false";
                case string _:
                case Guid _:
                case char _:
                    // Strings, Guids and chars are quoted, with backslashes and quotes escaped, so
                    // the value a"b is written as "a\"b".
                    return "\"" + Value.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                case IFormattable Formattable:
                    // The invariant culture keeps the decimal point, so 1.5 is never written as
                    // 1,5.
                    return Formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    throw new NotSupportedException($"Value of {Value.GetType()} cannot be written");
            }
        }
    }
}
