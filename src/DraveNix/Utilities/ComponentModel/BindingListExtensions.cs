/*
 * Provides a disposable scope that turns off a BindingList's RaiseListChangedEvents when created.
 * On dispose it puts back the value it saved and then runs an optional callback with the list. The
 * callback-free extension uses ResetBindings as that callback.
 */
using System;
using System.ComponentModel;

namespace DraveNix.Utilities.ComponentModel {
    public class BindingListListChangedLock<T> : Disposable {
        private BindingList<T> list;
        private bool raiseListChangedEvents;
        private Action<BindingList<T>> last;

        public BindingListListChangedLock(BindingList<T> list, Action<BindingList<T>> last = null) {
            this.list = list;
            this.last = last;
            if(list != null) {
                // Saving the previous value lets nested locks unwind correctly: an inner lock
                // saves false and restores false, and only the outermost one restores true.
                raiseListChangedEvents = list.RaiseListChangedEvents;
                list.RaiseListChangedEvents = false;
            }
        }

        protected override void ProcessDispose(bool disposing) {
            if(disposing) {
                if(list != null) {
                    list.RaiseListChangedEvents = raiseListChangedEvents;
                }
                // Runs after the restore, so any events the callback raises are not suppressed; it
                // receives null if the lock was made for a null list.
                last?.Invoke(list);
            }
        }
    }

    public static class BindingListExtensions {
        public static IDisposable ListChangedLock<T>(this BindingList<T> list) {
            if(list == null) {
                // A null list gets no callback, because calling ResetBindings on null would throw
                // when the lock is disposed.
                return ListChangedLock(list, null);
            }
            return list.ListChangedLock(l => l.ResetBindings());
        }
        public static IDisposable ListChangedLock<T>(this BindingList<T> list, Action<BindingList<T>> last) { return new BindingListListChangedLock<T>(list, last); }
    }
}
