using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Codeplex.Data.Serialization;

namespace Codeplex.Data
{
    /// <summary>
    /// A JSON object or array over the XML tree that JsonReaderWriterFactory reads and writes
    /// (&lt;root type="object|array"&gt;). Numbers come back as decimal, strings as string,
    /// booleans as bool, null as null, and objects and arrays as new DynamicJson wrappers over the
    /// same tree, so changes through a wrapper change its parent.
    /// </summary>
    public abstract class DynamicJson : DynamicObject, IEnumerable
    {
        /// <summary>
        /// The number of items of an array.
        /// </summary>
        public static readonly DynamicProperty<int> LENGTH = DynamicProperty.Create<int>("Length");

        private readonly XElement xml;

        protected TypeSerializer serializer;

        internal DynamicJson(XElement xml, TypeSerializer serializer)
        {
            this.xml = xml;
            this.serializer = serializer ?? new TypeSerializer();
        }

        internal abstract JsonType JsonType { get; }

        /// <summary>
        /// true when this is a JSON array.
        /// </summary>
        public bool IsArray
        {
            get { return JsonType == JsonType.Array; }
        }

        #region parse and serialize

        /// <summary>
        /// Parses JSON text. An object or array gives a DynamicJson, a primitive root the value itself.
        /// </summary>
        public static dynamic Parse(string json)
        {
            using (var reader = JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(json), XmlDictionaryReaderQuotas.Max))
            {
                return Parse(reader);
            }
        }

        /// <summary>
        /// Parses JSON from a stream in the given encoding (UTF-8 or UTF-16; null detects it).
        /// </summary>
        public static dynamic Parse(Stream stream, Encoding encoding)
        {
            using (var reader = JsonReaderWriterFactory.CreateJsonReader(stream, encoding, XmlDictionaryReaderQuotas.Max, _ => { }))
            {
                return Parse(reader);
            }
        }

        private static object Parse(XmlDictionaryReader reader)
        {
            // A JSON null is read with empty text, which the writer refuses; Normalize drops it.
            return ToValue(JsonXmlUtils.Normalize(XElement.Load(reader)), new TypeSerializer());
        }

        /// <summary>
        /// Writes a value as JSON text: a DynamicJson as its tree, any other object by its readable
        /// properties ([DataMember] names and order), and any other IEnumerable as an array.
        /// </summary>
        public static string Serialize(object obj)
        {
            var serializer = new TypeSerializer();
            var type = GetJsonType(obj);
            return JsonXmlUtils.CreateJsonString(JsonXmlUtils.CreateRootElement(type, CreateContent(obj, type, serializer)));
        }

        /// <summary>
        /// Returns the JSON text.
        /// </summary>
        public override string ToString()
        {
            return JsonXmlUtils.CreateJsonString(CloneRootElement());
        }

        #endregion

        #region public accessors

        /// <summary>
        /// Whether the member is present (for an array: an index, or "Length").
        /// </summary>
        public bool IsDefined(string name)
        {
            return IsLength(name) || GetElement(name) != null;
        }

        public object Get(string name)
        {
            return Get<object>(name);
        }

        /// <summary>
        /// Returns default(T) when the member is missing or null.
        /// </summary>
        public T Get<T>(string name)
        {
            return Get<T>(name, () => default(T));
        }

        public T Get<T>(string name, T defaultValue)
        {
            return Get<T>(name, () => defaultValue);
        }

        /// <summary>
        /// The provider runs only when the member is missing; a null member gives default(T).
        /// </summary>
        public T Get<T>(string name, Func<T> defaultValueProvider)
        {
            if (IsLength(name))
            {
                return (T)ConvertValue(GetElements().Count(), typeof(T), serializer);
            }
            var element = GetElement(name);
            if (element == null)
            {
                return defaultValueProvider == null ? default(T) : defaultValueProvider();
            }
            return (T)DeserializeValue(element, typeof(T), serializer);
        }

        public T Get<T>(int index)
        {
            var element = GetElement(index);
            return element == null ? default(T) : (T)DeserializeValue(element, typeof(T), serializer);
        }

        public void Set(string name, object value)
        {
            TrySetCore(name, value, serializer);
        }

        /// <summary>
        /// Returns false when the member was not defined.
        /// </summary>
        public bool Delete(string name)
        {
            var element = GetElement(name);
            if (element == null)
            {
                return false;
            }
            RemoveElement(name, element);
            return true;
        }

        public T Deserialize<T>()
        {
            return (T)DeserializeValue(xml, typeof(T), serializer);
        }

        public abstract DynamicJson Clone();

        public IEnumerator GetEnumerator()
        {
            return GetEnumerable().GetEnumerator();
        }

        #endregion

        #region DynamicObject

        /// <summary>
        /// A missing member fails the binding (RuntimeBinderException); use name(default) instead.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = null;
            if (!IsDefined(binder.Name))
            {
                return false;
            }
            result = Get(binder.Name);
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            return TrySetCore(binder.Name, value, serializer);
        }

        /// <summary>
        /// name(default) returns the member's value, or default when the member is missing.
        /// </summary>
        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            result = null;
            if (args.Length != 1)
            {
                return false;
            }
            result = IsDefined(binder.Name) ? Get(binder.Name) : args[0];
            return true;
        }

        /// <summary>
        /// Converts to arrays, lists, IEnumerable and classes, as Deserialize does.
        /// </summary>
        public override bool TryConvert(ConvertBinder binder, out object result)
        {
            result = DeserializeValue(xml, binder.Type, serializer);
            return true;
        }

        #endregion

        #region for subclasses

        protected abstract IEnumerable<object> GetEnumerable();

        protected abstract bool TrySetCore(object key, object value, TypeSerializer serializer);

        protected abstract object DeserializeCore(Type type, TypeSerializer serializer);

        protected abstract XElement GetElement(object key);

        protected virtual void AddElement(object key, XElement element)
        {
            xml.Add(element);
        }

        protected virtual void RemoveElement(object key, XElement element)
        {
            element.Remove();
        }

        protected virtual void ClearElements()
        {
            xml.RemoveNodes();
        }

        protected XElement CloneRootElement()
        {
            return JsonXmlUtils.CreateRootElement(JsonType, GetElements().Select(e => new XElement(e)).ToArray());
        }

        protected IEnumerable<XElement> GetElements()
        {
            return xml.Elements();
        }

        protected static string ToName(object key)
        {
            return Convert.ToString(key, CultureInfo.InvariantCulture);
        }

        protected static object ToValue(XElement element, TypeSerializer serializer)
        {
            switch (JsonXmlUtils.GetTypeAttr(element))
            {
                case JsonType.String:
                    return element.Value;
                case JsonType.Number:
                    return decimal.Parse(element.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                case JsonType.Boolean:
                    return bool.Parse(element.Value);
                case JsonType.Object:
                    return new DynamicObjectJson(element, serializer);
                case JsonType.Array:
                    return new DynamicArrayJson(element, serializer);
                default:
                    return null;
            }
        }

        protected static XElement CreatePropertyElement(string name, object value, TypeSerializer serializer)
        {
            var type = GetJsonType(value);
            return JsonXmlUtils.CreatePropertyElement(name, type, CreateContent(value, type, serializer));
        }

        protected static XElement CreateItemElement(object value, TypeSerializer serializer)
        {
            var type = GetJsonType(value);
            return JsonXmlUtils.CreateItemElement(type, CreateContent(value, type, serializer));
        }

        /// <summary>
        /// Replaces the element's type and content with the value's.
        /// </summary>
        protected void SetContent(XElement element, object value, TypeSerializer serializer)
        {
            var type = GetJsonType(value);
            var content = CreateContent(value, type, serializer);
            element.RemoveNodes();
            JsonXmlUtils.SetTypeAttr(element, type);
            element.Add(content);
        }

        protected static object CreateInstance(Type type)
        {
            if (type == typeof(ExpandoObject))
            {
                return new ExpandoObject();
            }
            if (type.IsInterface && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IDictionary<,>))
            {
                return Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(type.GetGenericArguments()));
            }
            return Activator.CreateInstance(type, true);
        }

        /// <summary>
        /// Reads an element as the given type: a JSON null gives the type's default, object and
        /// DynamicJson give the wrapper or primitive, and other types are filled or converted.
        /// </summary>
        protected static object DeserializeValue(XElement element, Type type, TypeSerializer serializer)
        {
            var value = ToValue(element, serializer);
            if (value == null)
            {
                return type.GetDefaultValue();
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            var json = value as DynamicJson;
            if (json != null)
            {
                return json.DeserializeCore(type, serializer);
            }
            return ConvertValue(value, type, serializer);
        }

        #endregion

        private bool IsLength(string name)
        {
            return IsArray && name == LENGTH.Name;
        }

        private static object ConvertValue(object value, Type type, TypeSerializer serializer)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
            {
                var text = value as string;
                return text != null ? serializer.ParseEnum(target, text) : Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            return target.IsInstanceOfType(value) ? value : Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        private static JsonType GetJsonType(object value)
        {
            var json = value as DynamicJson;
            return json != null ? json.JsonType : JsonTypeExtensions.GetJsonType(value);
        }

        private static object[] CreateContent(object value, JsonType type, TypeSerializer serializer)
        {
            var json = value as DynamicJson;
            if (json != null)
            {
                return json.GetElements().Select(e => (object)new XElement(e)).ToArray();
            }
            switch (type)
            {
                case JsonType.String:
                    return new object[] { Convert.ToString(value, CultureInfo.InvariantCulture) };
                case JsonType.Number:
                    var number = value is Enum ? Convert.ToInt64(value, CultureInfo.InvariantCulture) : value;
                    return new object[] { ((IFormattable)number).ToString(number is double || number is float ? "R" : null, CultureInfo.InvariantCulture) };
                case JsonType.Boolean:
                    return new object[] { (bool)value ? "true" : "false" };
                case JsonType.Array:
                    return ((IEnumerable)value).Cast<object>().Select(v => (object)CreateItemElement(v, serializer)).ToArray();
                case JsonType.Object:
                    return serializer.GetTypeMetadata(value.GetType()).GetReadableProperties()
                        .Select(pm => new { pm, v = pm.GetProperty(value) })
                        .Where(p => p.pm.CanEmit(p.v))
                        .Select(p => (object)CreatePropertyElement(p.pm.GetName(), p.v, serializer))
                        .ToArray();
                default:
                    return new object[0];
            }
        }
    }
}
