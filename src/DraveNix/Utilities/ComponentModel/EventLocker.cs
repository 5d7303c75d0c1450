/*
 * Implements a reentrant lock counter that raises LockStart when the count goes from 0 to 1 and
 * LockEnd when it falls back to 0. Lock returns a disposable whose disposal calls Unlock.
 * EventPendingLocker adds deferral: FireEvent called while locked marks the locker Pending instead
 * of running its action, and when the outermost lock ends, ResumeEvent is raised once.
 */
using System;

namespace DraveNix.Utilities.ComponentModel {
    public class EventLocker {
        public static EventLocker Create(Action before, Action after) {
            var result = new EventLocker();
            if(before != null) {
                // The wrappers ignore the sender and arguments, and a null action simply adds no
                // handler.
                result.LockStart += (sender, e) => before();
            }
            if(after != null) {
                result.LockEnd += (sender, e) => after();
            }
            return result;
        }

        /// <summary>ロック開始の時に発生します。</summary>
        public event EventHandler LockStart;
        /// <summary>ロック終了の時に発生します。</summary>
        public event EventHandler LockEnd;

        private int count = 0;

        /// <summary>ロックされている場合 true そうでなければ false</summary>
        public bool Locked { get { return count > 0; } }

        /// <summary>
        /// 排他の開始
        /// </summary>
        /// <returns>排他終了オブジェクト</returns>
        public virtual IDisposable Lock() {
            // Example: Lock, Lock gives a count of 2 with one LockStart; after two Unlocks the
            // count reaches 0 and LockEnd fires once.
            count++;
            if(count == 1) {
                OnLockStart(EventArgs.Empty);
            }
            // Each Lock needs one matching Unlock, through this object or directly, for the count
            // to return to zero and LockEnd to fire.
            return new Unlocker(Unlock);
        }

        /// <summary>
        /// 排他の終了
        /// </summary>
        /// <remarks>
        /// Lock() が呼ばれる前に呼ばれた場合、終了としない。
        /// </remarks>
        public virtual void Unlock() {
            // An Unlock without a preceding Lock is ignored, so the count never goes negative.
            if(Locked) {
                count--;
                if(!Locked) {
                    OnLockEnd(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// LockStart イベントを発生させます。
        /// </summary>
        /// <param name="e">イベント データを格納している EventArgs。</param>
        protected virtual void OnLockStart(EventArgs e) {
            LockStart?.Invoke(this, e);
        }

        /// <summary>
        /// LockEnd イベントを発生させます。
        /// </summary>
        /// <param name="e">イベント データを格納している EventArgs。</param>
        protected virtual void OnLockEnd(EventArgs e) {
            LockEnd?.Invoke(this, e);
        }

        private class Unlocker : Disposable {
            private Action action;

            public Unlocker(Action action) {
                this.action = action;
            }

            protected override void ProcessDispose(bool disposing) {
                if(disposing) {
                    action();
                }
            }
        }
    }

    public class EventPendingLocker : EventLocker {
        /// <summary>保留状態がどうか</summary>
        public bool Pending { get; protected set; }

        public event EventHandler ResumeEvent;

        public EventPendingLocker() {
            // Hooks LockEnd so that deferred work is resumed as soon as the outermost lock ends.
            LockEnd += this_LockEnd;
        }

        /// <summary>イベントが発火可能な状況かどうか</summary>
        /// <returns>イベント発火できる状態なら false そうでなければ true</returns>
        public virtual bool FireEvent(Action action = null) {
            if(Locked) {
                Pending = true;
            } else {
                if(action != null) {
                    action();
                }
            }
            // Returns true when the action was deferred, and false when it ran or none was given.
            return Locked;
        }

        public override IDisposable Lock() {
            if(!Locked) {
                // Only the outermost Lock clears Pending, so a deferral made under an outer lock
                // survives an inner Lock.
                Pending = false;
            }
            return base.Lock();
        }

        private void this_LockEnd(object sender, EventArgs e) {
            if(Pending) {
                // Raised before Pending is cleared, so handlers still see Pending as true; because
                // the lock has ended, any FireEvent they call runs at once.
                OnResumeEvent(EventArgs.Empty);
                Pending = false;
            }
        }

        /// <remarks>
        /// イベント発火可能な状況になった場合、保留中のイベントがあった場合に発火します。
        /// </remarks>
        /// <param name="e">イベント期</param>
        protected virtual void OnResumeEvent(EventArgs e) {
            if(ResumeEvent != null) {
                ResumeEvent(this, e);
            }
        }
    }
}
