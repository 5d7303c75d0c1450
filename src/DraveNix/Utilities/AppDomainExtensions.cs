/*
 * Reports whether an app domain runs under a store-bounded activation context whose identity has a
 * non-empty full name, and throws ArgumentNullException for a null domain.
 */
using System;

namespace DraveNix.Utilities {
	public static class AppDomainExtensions {
		public static bool IsClickOnceDeployed( this AppDomain appDomain ) {
			if ( appDomain == null ) throw new ArgumentNullException( nameof( appDomain ) );
			var ctx = appDomain.ActivationContext;
			return
				ctx != null &&
				ctx.Form == ActivationContext.ContextForm.StoreBounded &&
				!string.IsNullOrEmpty( ctx.Identity.FullName );
		}
	}
}
