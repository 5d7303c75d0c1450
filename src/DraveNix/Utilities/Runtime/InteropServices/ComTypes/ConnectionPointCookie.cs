/*
 * Subscribes a sink to a COM event source through connection points and undoes the subscription on
 * dispose. The constructor runs Connect, which finds the connection point for the event
 * interface's GUID and calls Advise, keeping the cookie. ProcessDispose runs Disconnect, which
 * calls Unadvise with that cookie and then releases the connection point. A zero cookie or null
 * connection point marks a step as not done, so Disconnect is harmless after a partial connect or
 * a second call.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes
{
    public class ConnectionPointCookie : Disposable
    {
        private IConnectionPoint connectionPoint;
        private Int32 cookie;

        /// <summary>
        /// The event interface is the compile-time type T, not the runtime type of sink, so T must
        /// be the exact event interface the source exposes.
        /// </summary>
        public static ConnectionPointCookie Connect<T>(object source, T sink)
        {
            return new ConnectionPointCookie(source, sink, typeof(T));
        }

        public ConnectionPointCookie(object source, object sink, Type eventInterface)
        {
            this.Connect(source, sink, eventInterface);
        }

        private void Connect(object source, object sink, Type eventInterface)
        {
            var container = source as IConnectionPointContainer;
            if (container == null)
            {
                throw new InvalidCastException($"No IConnectionPointContainer: {source}");
            }
            // A null sink, or one that does not implement the interface, is rejected before any
            // COM call is made.
            if (sink == null || eventInterface.IsInstanceOfType(sink) == false)
            {
                throw new InvalidCastException($"sink is not cast to: {eventInterface.Name}");
            }

            try
            {
                var iid = eventInterface.GUID;
                container.FindConnectionPoint(ref iid, out this.connectionPoint);
            }
            catch (Exception e) when (!IsCriticalException(e))
            {
                throw new ArgumentException($"Cannot Find ConnectPoint: {eventInterface.Name}({eventInterface.GUID})", nameof(eventInterface), e);
            }

            if (this.connectionPoint == null)
            {
                throw new ArgumentException($"Cannot Find Event Interface: {eventInterface.Name}({eventInterface.GUID})", nameof(eventInterface));
            }

            try
            {
                // Reset before Advise so that a failed Advise leaves a zero cookie; Disconnect
                // then skips Unadvise and only releases the connection point.
                this.cookie = 0;
                this.connectionPoint.Advise(sink, out this.cookie);
            }
            catch (Exception e)
            {
                // Frees the connection point found above so a failed constructor leaves no COM
                // reference behind.
                this.Disconnect(true);

                throw new InvalidOperationException($"Cannot Connect: {sink}", e);
            }
        }

        private void Disconnect(bool disposing)
        {
            if (this.connectionPoint != null && this.cookie != 0)
            {
                try
                {
                    this.connectionPoint.Unadvise(this.cookie);
                }
                catch (Exception e) when (!IsCriticalException(e))
                {
                    // Ignore
                }
                finally
                {
                    this.cookie = 0;
                }
            }

            if (this.connectionPoint != null)
            {
                try
                {
                    Marshal.ReleaseComObject(this.connectionPoint);
                }
                catch (Exception e) when (!IsCriticalException(e))
                {
                    // Ignore
                }
                finally
                {
                    this.connectionPoint = null;
                }
            }
        }

        /// <summary>
        /// Exceptions of these types get past the handlers around FindConnectionPoint, Unadvise and
        /// ReleaseComObject and reach the caller; the handler around Advise catches every
        /// exception.
        /// </summary>
        private bool IsCriticalException(Exception e)
        {
            return e is NullReferenceException ||
                e is System.Threading.ThreadAbortException ||
                e is StackOverflowException ||
                e is OutOfMemoryException ||
                e is SEHException ||
                e is System.Security.SecurityException;
        }

        protected override void ProcessDispose(bool disposing)
        {
            base.ProcessDispose(disposing);

            this.Disconnect(disposing);
        }
    }
}
