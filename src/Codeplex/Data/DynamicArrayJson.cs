/*
 * Wraps the `<root type="array">` element of a JSON tree and addresses its items by zero-based
 * position, given as an int or as a digit string. Reads use `GetElement` and `ToIndex`. Writes go
 * through `TrySetCore`, which replaces an item in place or appends one at the end.
 * `DeserializeCore` turns the items into a typed array or list. Enumeration yields each item
 * converted by the base `ToValue`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Codeplex.Data.Serialization;

namespace Codeplex.Data
{
    // For JSON array / .NET array and list
    internal class DynamicArrayJson : DynamicJson
    {
        internal override JsonType JsonType
        {
            get { return JsonType.Array; }
        }

        internal DynamicArrayJson(XElement xml, TypeSerializer serializer)
                : base(xml, serializer)
        {
        }

        /// <summary>
        /// The indexes "0".."n-1".
        /// </summary>
        public override IEnumerable<string> GetDynamicMemberNames()
        {
            // Names come from position only, so three items give "0", "1", "2".
            return GetElements().Select((e, i) => ToName(i));
        }

        public override DynamicJson Clone()
        {
            // `CloneRootElement` copies every child element, so the clone shares no nodes with
            // this tree.
            return new DynamicArrayJson(CloneRootElement(), this.serializer);
        }

        protected override IEnumerable<object> GetEnumerable()
        {
            return GetElements().Select(e => ToValue(e, serializer));
        }

        /// <summary>
        /// Replaces the item at the index; the index just past the end appends an item.
        /// </summary>
        protected override bool TrySetCore(object key, object value, TypeSerializer serializer)
        {
            var index = ToIndex(key);
            // `ToIndex` gives -1 for keys it cannot read, so those keys are refused.
            if (index < 0) return false;
            var element = GetElement(index);
            if (element != null)
            {
                SetContent(element, value, serializer);
                return true;
            }
            // Only the slot right after the last item is accepted, which keeps the array free of
            // gaps: with 3 items, index 3 appends and index 5 returns false.
            if (index != GetElements().Count()) return false;
            AddElement(index, CreateItemElement(value, serializer));
            return true;
        }

        /// <summary>
        /// Fills an array, or a list of the requested element type (List&lt;T&gt; for an interface).
        /// </summary>
        protected override object DeserializeCore(Type type, TypeSerializer serializer)
        {
            Type[] args;
            // The element type is the array's element type, the `IEnumerable<>` argument the
            // helper finds, or `object` when neither applies.
            var elementType = type.IsArray ? type.GetElementType()
                    : type.TryGetGenericTypeArguments(typeof(IEnumerable<>), out args) ? args[0]
                    : typeof(object);
            var items = GetElements().Select(e => DeserializeValue(e, elementType, serializer)).ToList();

            if (type.IsArray)
            {
                var array = Array.CreateInstance(elementType, items.Count);
                // The items are held as objects, so each one is stored with `SetValue` into the
                // typed array.
                for (var i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                return array;
            }
            // A class target must implement `IList`, or the cast throws.
            var list = (IList)(type.IsInterface ? Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType)) : CreateInstance(type));
            items.ForEach(item => list.Add(item));
            return list;
        }

        protected override XElement GetElement(object key)
        {
            var index = ToIndex(key);
            // `ElementAtOrDefault` gives null past the end.
            return index < 0 ? null : GetElements().ElementAtOrDefault(index);
        }

        private static int ToIndex(object key)
        {
            if (key is int) return (int)key;
            int index;
            // `NumberStyles.None` allows digits only, so "-1", " 2", "1.0" and values that
            // overflow `int` all give -1.
            return int.TryParse(ToName(key), NumberStyles.None, CultureInfo.InvariantCulture, out index) ? index : -1;
        }
    }
}
