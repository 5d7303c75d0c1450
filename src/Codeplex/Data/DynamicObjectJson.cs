/*
 * Wraps an XML element whose child elements are the properties of a JSON object, and exposes them
 * as dynamic members, key/value pairs and deserialized CLR objects. Property lookups go through a
 * name-to-element dictionary that GetPropertyElements builds lazily from GetElements on first use.
 * Once that dictionary exists, the AddElement, RemoveElement and ClearElements overrides keep it
 * in step with the XML. Writes arrive through TrySetCore and TrySet, which either append a new
 * property element or rewrite an existing one. DeserializeObject copies the properties into an
 * ExpandoObject, a string-keyed IDictionary, or the writable properties of a target type.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Xml.Linq;
using Codeplex.Data.Serialization;

namespace Codeplex.Data
{
    // For JSON object / .NET dictionary
    internal class DynamicObjectJson : DynamicJson
    {
        /// <summary>
        /// Name-to-element cache; it stays null until the first lookup, and later changes to the
        /// XML must go through the overrides below or the cache will disagree with the element.
        /// </summary>
        private IDictionary<string, XElement> properties;

        #region ctor

        internal override JsonType JsonType
        {
            get { return JsonType.Object; }
        }

        internal DynamicObjectJson()
                : base(JsonXmlUtils.CreateRootElement(JsonType.Object), null)
        {
        }

        internal DynamicObjectJson(XElement xml, TypeSerializer serializer)
                : base(xml, serializer)
        {
        }

        #endregion

        #region override DynamicJson

        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return GetPropertyElements().Keys;
        }

        public override DynamicJson Clone()
        {
            return new DynamicObjectJson(CloneRootElement(), this.serializer);
        }

        protected override IEnumerable<object> GetEnumerable()
        {
            return GetPropertyElements()
                    .Select(pair => (object)new KeyValuePair<string, object>
                            (
                                    pair.Key,
                                    ToValue(pair.Value, serializer)
                            ));
        }

        protected override bool TrySetCore(object key, object value, TypeSerializer serializer)
        {
            return TrySet(ToName(key), value, serializer);
        }

        protected override object DeserializeCore(Type type, TypeSerializer serializer)
        {
            return DeserializeObject(type, serializer);
        }

        #endregion

        /// <summary>
        /// Always reports success. An unknown name appends a new property element, while a known
        /// name has its content replaced in place, so the property keeps its position in the
        /// output.
        /// </summary>
        private bool TrySet(string name, object value, TypeSerializer serializer)
        {
            var propertyElement = GetPropertyElement(name);
            if (propertyElement == null)
            {
                AddElement(name, CreatePropertyElement(name, value, serializer));
            }
            else
            {
                SetContent(propertyElement, value, serializer);
            }

            return true;
        }

        /// <summary>
        /// CreateInstance supplies the object. The chosen branch decides how each property is
        /// converted: Expando values use the untyped ToValue, while the other two branches
        /// deserialize each value to a concrete type.
        /// </summary>
        private object DeserializeObject(Type targetType, TypeSerializer serializer)
        {
            var instance = CreateInstance(targetType);

            if (instance is ExpandoObject)
            {
                var expando = (IDictionary<string, object>)instance;
                foreach (var pair in GetPropertyElements())
                {
                    expando[pair.Key] = ToValue(pair.Value, serializer);
                }
            }
            else if (targetType.IsGenericType
                    && targetType.GetGenericTypeDefinition() == typeof(IDictionary<,>)
                    && targetType.GetGenericArguments()[0] == typeof(string))
            {
                // The value type is only known at run time, so the indexer is called dynamically.
                // For IDictionary<string,int>, each property is deserialized to int and stored
                // under its JSON name.
                dynamic dictionary = instance;
                Type valueType = targetType.GetGenericArguments()[1];
                foreach (var pair in GetPropertyElements())
                {
                    var key = pair.Key;
                    var value = DeserializeValue(pair.Value, valueType, serializer);
                    dictionary[key] = value;
                }
            }
            else
            {
                // Keys are the serialized names, meaning the DataMember name when one is set and
                // the CLR name otherwise. ToDictionary throws if two writable properties resolve
                // to the same name.
                var properties = serializer.GetTypeMetadata(targetType).GetWritableProperties().ToDictionary(pm => pm.GetName());
                foreach (var pair in GetPropertyElements())
                {
                    PropertyMetadata target;
                    // JSON properties with no matching writable property are silently skipped, and
                    // target properties absent from the JSON keep whatever value CreateInstance
                    // gave them.
                    if (!properties.TryGetValue(pair.Key, out target)) continue;
                    var value = DeserializeValue(pair.Value, target.GetPropertyType(), serializer);
                    target.SetProperty(instance, value);
                }
            }

            return instance;
        }

        protected override XElement GetElement(object key)
        {
            // A null key never matches, so no name conversion or lookup is attempted.
            if (key == null) return null;
            return GetPropertyElement(ToName(key));
        }

        private XElement GetPropertyElement(string name)
        {
            XElement element;
            if (GetPropertyElements().TryGetValue(name, out element))
            {
                return element;
            }

            return null;
        }

        protected override void AddElement(object key, XElement element)
        {
            base.AddElement(key, element);
            // If the cache has not been built yet, there is nothing to update, because it will be
            // rebuilt from the elements on first use.
            if (this.properties != null)
            {
                var name = ToName(key);
                this.properties[name] = element;
            }
        }

        protected override void RemoveElement(object key, XElement element)
        {
            base.RemoveElement(key, element);
            if (this.properties != null)
            {
                var name = ToName(key);
                this.properties.Remove(name);
            }
        }

        protected override void ClearElements()
        {
            base.ClearElements();
            if (this.properties != null)
            {
                this.properties.Clear();
            }
        }

        private IDictionary<string, XElement> GetPropertyElements()
        {
            if (this.properties == null)
            {
                this.properties = CreatePropertyElements(this.GetElements());
            }

            return this.properties;
        }

        /// <summary>
        /// Names come from JsonXmlUtils.GetPropertyName, so escaped a:item elements are keyed by
        /// their item attribute. If two elements share a name, the later one overwrites the
        /// earlier.
        /// </summary>
        private IDictionary<string, XElement> CreatePropertyElements(IEnumerable<XElement> elements)
        {
            var ret = new Dictionary<string, XElement>();
            foreach (var element in elements)
            {
                var name = JsonXmlUtils.GetPropertyName(element);
                ret[name] = element;
            }
            return ret;
        }
    }
}
