/*
 * Lets handlers inspect or replace each request the inner factory creates. The Created event
 * receives the URI and the request, and a handler that sets Result substitutes it. With no handler
 * attached, the request passes straight through.
 */
using System;
using System.Net;

namespace DraveNix.Utilities.Net {
	public class EventWebRequestCreate : DelegatingWebRequestCreate {
		public event EventHandler<WebRequestCreatedEventArgs> Created;

		public EventWebRequestCreate() { }
		public EventWebRequestCreate( IWebRequestCreate factory ) : base( factory ) { }

		protected virtual void OnCreated( WebRequestCreatedEventArgs e ) {
			Created?.Invoke( this, e );
		}

		public override WebRequest Create( Uri uri ) {
			var request = base.Create( uri );
			if ( Created != null ) {
				var e = new WebRequestCreatedEventArgs( uri, request );
				OnCreated( e );
				// All handlers share one args object, so if several set Result the last assignment
				// wins.
				return e.Result ?? e.Request;
			}
			return request;
		}
	}
}
