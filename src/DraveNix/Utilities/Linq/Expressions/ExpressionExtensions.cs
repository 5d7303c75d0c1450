/*
 * Extracts the member that a lambda's body accesses, such as x => x.Name, as a MemberExpression,
 * its MemberInfo or its name. The body must itself be a MemberExpression, so a conversion wrapping
 * it, as with a value-type property in an Expression<Func<T, object>>, makes the call throw
 * ArgumentException.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace DraveNix.Utilities.Linq.Expressions {
	public static class ExpressionExtensions {
		public static MemberExpression GetMemberExpression<TDelegate>( this Expression<TDelegate> memberExpression ) {
			if ( memberExpression == null ) throw new ArgumentNullException( "memberExpression" );
			var member = memberExpression.Body as MemberExpression;
			if ( member != null ) return member;
			throw new ArgumentException( "Required: MemberExpression" );
		}

		public static MemberInfo GetMemberInfo<TDelegate>( this Expression<TDelegate> memberExpression ) {
			return GetMemberExpression( memberExpression ).Member;
		}

		public static string GetMemberName<TDelegate>( this Expression<TDelegate> memberExpression ) {
			return GetMemberInfo( memberExpression ).Name;
		}
	}
}
