/*
 * Checks that the notifier helper of NotifyPropertyChanged raises PropertyChanged only when a
 * stored value actually changes, with the model as sender. It covers three ways of naming the
 * property: no name at all, a property expression, and a string.
 */
using System.Collections.Generic;
using DraveNix.Utilities.ComponentModel;
using Xunit;

namespace Tests.Libraries
{
    public class NotifierTests
    {
        private class Model : NotifyPropertyChanged
        {
            private string name;
            public string Name
            {
                get { return name; }
                // Even with no name argument, the event carries "Name", as the recorded list in
                // the fact shows.
                set { notifier.Set(ref name, value); }
            }

            private int count;
            public int Count
            {
                get { return count; }
                set { notifier.Set(ref count, value, () => Count); }
            }

            public bool SetName(string value)
            {
                // Set returns whether the value changed: false for "a" over "a", and true for null
                // over "a", which also stores null.
                return notifier.Set(ref name, value, nameof(Name));
            }
        }

        [Fact]
        public void RaisesOnlyWhenTheValueChanges()
        {
            var model = new Model();
            var raised = new List<string>();
            model.PropertyChanged += (s, e) => { Assert.Same(model, s); raised.Add(e.PropertyName); };

            model.Name = "a";
            model.Name = "a";
            model.Count = 1;
            model.Count = 1;
            Assert.False(model.SetName("a"));
            Assert.True(model.SetName(null));

            // Six assignments give three events, because both repeated property assignments and
            // the unchanged SetName raise nothing.
            Assert.Equal(new[] { "Name", "Count", "Name" }, raised);
            Assert.Null(model.Name);
        }
    }
}
