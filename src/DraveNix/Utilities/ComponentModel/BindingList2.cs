/*
 * Extends BindingList<T> with move and bulk-add operations that silence per-item ListChanged
 * notifications while the list changes and send a single notification afterwards. MoveAt and
 * AddRange both run inside a lock from BindingListExtensions, which turns RaiseListChangedEvents
 * off and, on dispose, restores it before running a callback. MoveAt's callback raises one
 * ItemMoved event, while AddRange's default callback resets bindings. The FireListChanged
 * overloads build their event arguments lazily and only when events are enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DraveNix.Utilities.ComponentModel {
    public class BindingList2<T> : BindingList<T> {
        public BindingList2() { }
        public BindingList2(IList<T> list) : base(list) { }

        public void MoveAt(int oldIndex, int newIndex) {
            if(oldIndex == newIndex) {
                return;
            }
            // The callback runs after the lock has restored RaiseListChangedEvents, so
            // FireListChanged sees the caller's setting. Example: moving 0 to 2 in [a,b,c] removes
            // a to give [b,c], inserts it at 2 to give [b,c,a], then raises ItemMoved with
            // newIndex 2 and oldIndex 0.
            using(this.ListChangedLock(list => FireListChanged(ListChangedType.ItemMoved, newIndex, oldIndex))) {
                var item = this[oldIndex];
                this.RemoveAt(oldIndex);
                this.Insert(newIndex, item);
            }
        }

        public void Move(T item, int newIndex) {
            // IndexOf finds the first equal element, so with duplicates only the first one moves.
            var oldIndex = this.IndexOf(item);
            if(oldIndex < 0) {
                throw new ArgumentException("item is not found");
            }
            this.MoveAt(oldIndex, newIndex);
        }

        public void AddRange(params T[] items) {
            AddRange((IEnumerable<T>)items);
        }

        public void AddRange(IEnumerable<T> items) {
            if(items == null) {
                return;
            }
            // The default lock ends with ResetBindings after the original setting is restored, so
            // listeners see one Reset instead of one ItemAdded per element.
            using(this.ListChangedLock()) {
                foreach(var i in items) {
                    this.Add(i);
                }
            }
        }

        protected void FireListChanged(ListChangedType type, int index) {
            FireListChanged(() => new ListChangedEventArgs(type, index));
        }

        protected void FireListChanged(ListChangedType type, int newIndex, int oldIndex) {
            FireListChanged(() => new ListChangedEventArgs(type, newIndex, oldIndex));
        }

        protected void FireListChanged(ListChangedType type, PropertyDescriptor propDesc) {
            FireListChanged(() => new ListChangedEventArgs(type, propDesc));
        }

        protected void FireListChanged(ListChangedType type, int index, PropertyDescriptor propDesc) {
            FireListChanged(() => new ListChangedEventArgs(type, index, propDesc));
        }

        protected void FireListChanged(Func<ListChangedEventArgs> factory) {
            // The factory is only called when events are enabled, so no arguments object is built
            // while notifications are off.
            if(RaiseListChangedEvents) {
                OnListChanged(factory());
            }
        }
    }
}
