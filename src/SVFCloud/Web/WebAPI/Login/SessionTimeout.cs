/*
 * Tracks a session lifetime as a start time, an optional timeout and the resulting end time, all
 * from the local clock; a null or TimeSpan.MaxValue timeout means the session never ends.
 */
using System;

namespace SVFCloud.Web.WebAPI.Login
{
    public class SessionTimeout
    {
        public TimeSpan? Timeout { get; private set; }

        public DateTime? Start { get; private set; }

        public DateTime? End { get; private set; }

        public bool IsValid() => Start != null;

        /// <summary>
        /// Null unless the timer was started and has an end; the value goes negative after End,
        /// e.g. Init with 30 minutes at 10:00 leaves 10 minutes at 10:20 and minus 5 at 10:35.
        /// </summary>
        public TimeSpan? GetRemaining() => IsValid() && End != null ? End.Value.Subtract(GetNow()) : (TimeSpan?)null;

        public void Init(TimeSpan? span)
        {
            Start = DateTime.Now;
            Update(span);
        }

        public void Update()
        {
            Update(Timeout);
        }

        public void Update(TimeSpan? span)
        {
            if (span == null || span.Value == TimeSpan.MaxValue)
            {
                Timeout = null;
                End = null;
                return;
            }

            Timeout = span;
            End = GetNow().Add(Timeout.Value);
        }

        public void Clear()
        {
            Timeout = null;
            Start = null;
            End = null;
        }

        private DateTime GetNow() => DateTime.Now;
    }
}
