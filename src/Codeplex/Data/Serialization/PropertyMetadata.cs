/*
 * Describes one property of a type for serialization, using data-contract attributes.
 * IgnoreDataMember excludes a property, and DataMember supplies the serialized name, the order and
 * the emit-default flag, and also admits non-public accessors. Create reflects over public and
 * non-public instance properties, drops the excluded ones, and sorts the rest with
 * OrderComparator. The property's default value is computed lazily, once, for CanEmit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Codeplex.Data.Serialization
{
    public class PropertyMetadata
    {
        #region create

        public static IEnumerable<PropertyMetadata> Create(TypeMetadata typeMetadata)
        {
            return typeMetadata.Type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .Select(pi => Create(typeMetadata, pi))
                    .Where(pd => pd != null)
                    .OrderBy(pd => pd, new OrderComparator());
        }

        /// <summary>
        /// Nulls sort first. Properties with a negative order, meaning no DataMember or no Order
        /// set, sort after all ordered ones. Ordered properties sort ascending by difference:
        /// orders 2 and 0 give 2, so order 0 comes first. Because OrderBy is stable, ties keep
        /// reflection order.
        /// </summary>
        public class OrderComparator : IComparer<PropertyMetadata>
        {
            public int Compare(PropertyMetadata x, PropertyMetadata y)
            {
                if (x == null || y == null)
                {
                    if (x == null && y == null) return 0;
                    if (x == null) return -1;
                    return 1;
                }
                var xOrder = x.GetOrder();
                var yOrder = y.GetOrder();
                if (xOrder < 0 || yOrder < 0)
                {
                    if (xOrder < 0 && yOrder < 0) return 0;
                    if (xOrder < 0) return 1;
                    return -1;
                }
                return xOrder - yOrder;
            }
        }

        private static PropertyMetadata Create(TypeMetadata typeMetadata, PropertyInfo property)
        {
            // A property with neither a getter nor a setter has nothing to serialize.
            if (!property.CanRead && !property.CanWrite) return null; // no getter and no setter
            // IgnoreDataMember is honored with inherit set to true, and it takes precedence over
            // DataMember.
            if (property.IsDefined(typeof(IgnoreDataMemberAttribute), true)) return null;

            var dataMembers = property.GetCustomAttributes(typeof(DataMemberAttribute), true);
            // A property with DataMember is included even when its accessors are non-public. Only
            // the first attribute found is used.
            if (dataMembers != null && dataMembers.Length != 0)
            {
                var dataMember = (DataMemberAttribute)dataMembers[0];
                return Create(typeMetadata, property, dataMember);
            }

            // DataContractAttribute does not required

            if (property.GetGetMethod() == null && property.GetSetMethod() == null) return null; // no public getter and no public setter

            // This point is reached only when a property without DataMember has at least one
            // public accessor.
            return Create(typeMetadata, property, null);
        }

        private static PropertyMetadata Create(TypeMetadata owner, PropertyInfo property, DataMemberAttribute dataMember)
        {
            return new PropertyMetadata { Owner = owner, Property = property, DataMember = dataMember };
        }

        #endregion

        #region .ctor

        public PropertyMetadata()
        {
            // The Lazy is thread-safe, so the default value is created at most once even under
            // concurrent CanEmit calls.
            this.defaultValue = new Lazy<object>(CreatePropertyDefaultValue, true);
        }

        #endregion

        #region Properties

        // can be omitted
        public TypeMetadata Owner { get; private set; }

        private PropertyInfo Property { get; set; }

        private DataMemberAttribute DataMember { get; set; }

        #endregion

        #region Methods

        public string GetName()
        {
            // DataMember.Name may be null, in which case the CLR property name is used.
            return this.DataMember == null
                    ? this.Property.Name
                    : (this.DataMember.Name ?? this.Property.Name);
        }

        public int GetOrder()
        {
            // DataMemberAttribute.Order defaults to -1, so a DataMember without an explicit Order
            // also counts as unordered.
            return this.DataMember == null ? -1 : this.DataMember.Order;
        }

        public bool CanRead()
        {
            // Reading requires a getter. Without DataMember, that getter must be public.
            return this.Property.CanRead && (this.DataMember != null || this.Property.GetGetMethod() != null);
        }

        public bool CanWrite()
        {
            return this.Property.CanWrite && (this.DataMember != null || this.Property.GetSetMethod() != null);
        }

        public bool CanEmit(object value)
        {
            // For an int property with EmitDefaultValue set to false, a value of 0 equals the
            // default, so it is not emitted, while 5 is. The static Equals also treats null and
            // null as equal for reference types.
            if (!this.IsEmitDefaultValue() && Equals(GetPropertyDefaultValue(), value))
            {
                return false;
            }
            return true;
        }

        public bool IsEmitDefaultValue()
        {
            // Without DataMember, defaults are always emitted. EmitDefaultValue itself defaults to
            // true.
            return this.DataMember == null || this.DataMember.EmitDefaultValue;
        }

        #region property accessor

        // correct typing
        public Type GetPropertyType()
        {
            return this.Property.PropertyType;
        }

        public string GetPropertyName()
        {
            return this.Property.Name;
        }

        public void SetProperty(object target, object value)
        {
            this.Property.SetValue(target, value, null);
        }

        public object GetProperty(object target)
        {
            return this.Property.GetValue(target, null);
        }

        private object GetPropertyDefaultValue()
        {
            return this.defaultValue.Value;
        }

        #endregion

        #region serializer helper

        private object CreatePropertyDefaultValue()
        {
            return GetPropertyType().GetDefaultValue();
        }

        #endregion

        #endregion

        #region Fields

        private readonly Lazy<object> defaultValue;

        #endregion
    }
}
