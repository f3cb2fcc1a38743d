using System;
using System.Linq.Expressions;

namespace DatabindingSL4
{
	/// <summary>
	/// Reads member names from lambda expressions.
	/// </summary>
	public class ReflectionUtility
	{
		/// <summary>
		/// Returns the name of a specified lambda property.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="expression"></param>
		/// <returns></returns>
		public static string GetPropertyName<T>( Expression<Func<T>> expression )
		{
			// Throws InvalidCastException unless the lambda body is a plain member access, such as
			// () => Name.
			var body = (MemberExpression)expression.Body;
			return body.Member.Name;
		}
		
		/// <summary>
		/// Returns the name of a property accessed through the lambda's parameter.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="TReturn"></typeparam>
		/// <param name="expression"></param>
		/// <returns></returns>
		public static string GetPropertyName<T, TReturn>(Expression<Func<T, TReturn>> expression)
		{
			// Only direct member access like x => x.Prop works; conversions or method calls throw.
			MemberExpression body = (MemberExpression)expression.Body;
			return body.Member.Name;
		}
	}
}
